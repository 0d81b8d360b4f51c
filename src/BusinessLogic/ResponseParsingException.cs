/*
 * A message-only exception whose type alone marks a response that could not be parsed.
 */
using System;

namespace WelveRel.BusinessLogic
{
    public class ResponseParsingException : Exception
    {
        public ResponseParsingException(string message) : base(message) { }
    }
}
