/*
 * Holds the settings for saving an image: a context, a directory name, a file name and an
 * external-storage flag. Each setter returns the same instance, so calls can be chained.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Dhaval2404.ImagePicker.Util;
using Java.IO;
using Java.Lang;

namespace TheChronicle.Helpers
{
    public class ImageSaver
    {
        public ImageSaver(Context context)
        {
            this.context = context;
        }

        public ImageSaver SetFileName(string fileName)
        {
            this.fileName = fileName;
            return this;
        }

        public ImageSaver SetExternal(bool external)
        {
            this.external = external;
            return this;
        }

        public ImageSaver SetDirectory(string directoryName)
        {
            this.directoryName = directoryName;
            return this;
        }

        /// <summary>
        /// Defaults used when a setter is never called: directory "images" and file "image.png".
        /// </summary>
        private string directoryName = "images";
        private string fileName = "image.png";
        private Context context;
        private File dir;
        private bool external;
    }
}
