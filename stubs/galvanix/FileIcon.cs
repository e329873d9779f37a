// Stand-in for the galvanix FileIcon library: only the members OBTAFEN calls.
using System;
using System.Drawing;

namespace www.galvanix.com
{
    /// <summary>
    /// The icon associated with a file, or the application icon when there is none.
    /// </summary>
    public class FileIcon
    {
        private readonly Icon largeIcon;

        public FileIcon(string path)
        {
            try
            {
                largeIcon = Icon.ExtractAssociatedIcon(path);
            }
            catch (Exception)
            {
                largeIcon = null;
            }
            if (largeIcon == null)
            {
                largeIcon = SystemIcons.Application;
            }
        }

        public Icon LargeIcon
        {
            get { return largeIcon; }
        }
    }
}
