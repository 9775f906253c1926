namespace CookieSpy.Client.Adapters {
    using System;

    /// <summary>
    /// The end of a file has been reached.
    /// </summary>
    public class EndOfFileException : InvalidOperationException {}
}
