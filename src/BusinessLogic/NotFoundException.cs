/*
 * A message-only exception whose type alone signals that something was not found.
 */
using System;

namespace WelveRel.BusinessLogic
{
    public class NotFoundException : Exception
    {
        public NotFoundException(string message) : base(message) { }
    }
}
