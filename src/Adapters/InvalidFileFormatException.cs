namespace CookieSpy.Client.Adapters {
    using System;

    /// <summary>
    /// A cookie store whose content is not in the format its adapter reads.
    /// </summary>
    public class InvalidFileFormatException : Exception {
        public InvalidFileFormatException(string message) : base(message) {}
    }
}
