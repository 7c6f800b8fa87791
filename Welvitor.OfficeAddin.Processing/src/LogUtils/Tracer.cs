using System;

namespace Welvitor.OfficeAddin.Net.Common.LogUtils {
    /// <summary>
    /// The add-in's trace: each call writes one line, with the time, to the standard error stream.
    /// </summary>
    public class Tracer {
        private static readonly Tracer _instance = new Tracer();

        public static Tracer Instance {
            get { return _instance; }
        }

        /// <summary>
        /// Writes one line at trace level 3; format and args as for string.Format.
        /// </summary>
        public void TraceWL3(string format, params object[] args) {
            Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1}", DateTime.Now, string.Format(format, args));
        }
    }
}
