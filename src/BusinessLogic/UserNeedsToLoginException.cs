/*
 * A message-only exception whose type alone signals that the user has to log in.
 */
using System;

namespace WelveRel.BusinessLogic
{
    public class UserNeedsToLoginException : Exception
    {
        public UserNeedsToLoginException(string message) : base(message) { }
    }
}
