using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Obrefen.CalveLor.Installer.Support
{
    /// <summary>
    /// Outcome of the run: the code (0 done, 1610 cancelled, 1620 error) and the records of the
    /// failed and warned checks, shown on the Finish page.
    /// </summary>
    public sealed class StatusCode
    {
        /// <summary>
        /// Kind of a record; the value is its image in ImageList16.
        /// </summary>
        public enum Icon { Fail = 0, Warning = 1, Information = 2 }

        /// <summary>
        /// One failed or warned check and what to do about it.
        /// </summary>
        public class StatusRecord
        {
            private readonly Icon icon;
            private readonly string message;
            private readonly string action;
            private readonly bool blocking;

            public StatusRecord(Icon icon, string message, string action, bool blocking)
            {
                this.icon = icon;
                this.message = message;
                this.action = action;
                this.blocking = blocking;
            }

            public Icon Icon { get { return icon; } }
            public string Message { get { return message; } }
            public string Action { get { return action; } }

            /// <summary>
            /// The installation cannot go on.
            /// </summary>
            public bool Blocking { get { return blocking; } }
        }

        private static readonly StatusCode instance = new StatusCode();
        private readonly List<StatusRecord> statusRecords = new List<StatusRecord>();
        private ImageList imageList16;

        private StatusCode() { }

        public static StatusCode Instance
        {
            get { return instance; }
        }

        public int Code { get; set; }

        public IList<StatusRecord> StatusRecords
        {
            get { return statusRecords; }
        }

        /// <summary>
        /// 16x16 icons: 0 fail, 1 warning, 2 information, 3 passed.
        /// </summary>
        public ImageList ImageList16
        {
            get
            {
                if (imageList16 == null)
                {
                    imageList16 = new ImageList();
                    imageList16.ColorDepth = ColorDepth.Depth32Bit;
                    imageList16.ImageSize = new Size(16, 16);
                    imageList16.TransparentColor = Color.Magenta;
                    foreach (string name in new string[] { "error_16", "warning_16", "info_16", "passed_16" })
                    {
                        imageList16.Images.Add((Bitmap)InstallerSupport.RM.GetObject(name));
                    }
                }
                return imageList16;
            }
        }
    }
}
