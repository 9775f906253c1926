namespace CookieSpy.Client.Adapters {
    using System;

    public class BrowserAdapterException : Exception {
        public BrowserAdapterException(string message) : base(message) {}

        public BrowserAdapterException(string message, Exception innerException) : base(message, innerException) {}
    }
}
