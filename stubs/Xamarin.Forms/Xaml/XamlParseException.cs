// Stand-in for Xamarin.Forms.Xaml: XamlParseException (a XAML text that cannot be built)
using System;
using System.Xml;

namespace Xamarin.Forms.Xaml
{
    public class XamlParseException : Exception
    {
        public XamlParseException(string message, IXmlLineInfo info, Exception inner = null)
            : base(info != null && info.HasLineInfo() ? message + " (line " + info.LineNumber + ", position " + info.LinePosition + ")" : message, inner)
        {
        }
    }
}
