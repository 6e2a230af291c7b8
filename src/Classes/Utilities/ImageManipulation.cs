/*
 * Prepares images for display and export: it builds small thumbnails, re-encodes images as scaled
 * JPEG files and manages a temporary folder for those files. Initialize must run first, because
 * the folder path is built from the manager it stores, and it empties and recreates that folder.
 * CreateNewTempFilePath gives a fresh file name in the folder that a caller can pass to
 * OptimizeImage as its output. GetEncoderInfo finds the JPEG codec for OptimizeImage, and
 * DeleteFolder does the emptying.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Branevik.PhotoManager.Classes;

namespace Branevik.PhotoManager.Classes.Utilities
{
    internal static class ImageManipulation
    {
        /// <summary>
        /// Set only by Initialize; until then every read of TempOptimizeFolderPath throws
        /// NullReferenceException.
        /// </summary>
        private static AppraiseItManager _Manager;

        public static string TempOptimizeFolderPath
        {
            get
            {
                // Recomputed on each read from the user's Personal folder and the manager's two
                // names.
                string path = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    "My " + _Manager.ApplicationName,
                    _Manager.ProgramName,
                    "OptimizedImages"
                );

                return path;
            }
        }
        public static void Initialize(ref AppraiseItManager mgr)
        {
            _Manager = mgr;

            // Files left by an earlier run are cleared. An IOException, such as one from a
            // leftover subfolder that the non-recursive delete refuses, is swallowed, and the
            // existing folder is then kept.
            if (Directory.Exists(TempOptimizeFolderPath))
            {
                try
                {
                    DeleteFolder(TempOptimizeFolderPath);
                }
                catch (IOException)
                {
                }
            }

            if (!Directory.Exists(TempOptimizeFolderPath))
            {
                Directory.CreateDirectory(TempOptimizeFolderPath);
            }
        }

        public static string CreateNewTempFilePath()
        {
            // Only builds the name; no file is created. A new GUID on each call keeps names from
            // clashing.
            return Path.Combine(TempOptimizeFolderPath, string.Format("{0}.{1}", Guid.NewGuid(), "jpg"));
        }

        public static Image GetThumbnailImage(string inFullFilePath)
        {
            Size originalSize;
            return ImageManipulation.GetThumbnailImage(inFullFilePath, out originalSize);
        }

        public static Image GetThumbnailImage(string inFullFilePath, out Size originalSize)
        {
            // Cleared only when the original itself is returned, so the finally block leaves the
            // caller's image alone; on every other path the original is disposed.
            bool disposeImageOnError = true;
            Bitmap origImage = new Bitmap(inFullFilePath);
            try
            {
                originalSize = origImage.Size;
                double origWidth = originalSize.Width;
                double origHeight = originalSize.Height;
                if (origWidth <= 190 && origHeight <= 170)
                {
                    disposeImageOnError = false;
                    // Small images come back as the source bitmap itself, so the caller owns it
                    // and must dispose it.
                    return origImage;
                }

                double newWidth;
                double newHeight;
                double factor;
                double inverseFactor;
                // The side that reaches its limit first is scaled to it. A 1000×500 image becomes
                // 190×95, a 500×1000 image becomes 85×170, and a 200×190 image becomes 178×170.
                if (origWidth / origHeight > 190.0 / 170.0)
                {
                    factor = origHeight / origWidth;
                    newWidth = 190;
                    newHeight = factor * newWidth;
                }
                else
                {
                    inverseFactor = origWidth / origHeight;
                    newHeight = 170;
                    newWidth = inverseFactor * newHeight;
                }

                int imageWidth = (int)newWidth;
                int imageHeight = (int)newHeight;
                Image thumbnailImage = new Bitmap(imageWidth, imageHeight);
                try
                {
                    using (Graphics g = Graphics.FromImage(thumbnailImage))
                    {
                        // The whole source is stretched into the new size, which keeps its
                        // proportions up to truncation, so nothing is cropped.
                        g.DrawImage(origImage, 0, 0, imageWidth, imageHeight);
                    }
                    return thumbnailImage;
                }
                catch (Exception)
                {
                    thumbnailImage.Dispose();
                    throw;
                }
            }
            catch (Exception)
            {
                disposeImageOnError = true;
                throw;
            }
            finally
            {
                if (disposeImageOnError)
                {
                    origImage.Dispose();
                }
            }
        }

        /// <summary>
        /// Always writes JPEG, whatever extension outFullFilePath has. inQuality goes straight to
        /// the encoder's Quality parameter, which JPEG reads as 0 to 100.
        /// </summary>
        public static void OptimizeImage(
            string inFullFilePath,
            string outFullFilePath,
            int inWidth,
            int inQuality)
        {
            using (Image im = Image.FromFile(inFullFilePath))
            {
                // The height keeps the source's proportions at the requested width and is
                // truncated: a 1600×1200 source at width 800 gives 0.75 × 800 = 600. A width of
                // zero gives a zero height, and the Bitmap constructor then throws
                // ArgumentException.
                float ratio = (float)im.Height / im.Width;
                int height = (int)(inWidth * ratio);

                // The new bitmap has the default 32-bit format, not the source's: an indexed format,
                // as many GIF and PNG files have, makes Graphics.FromImage throw.
                using (Bitmap newBitmap = new Bitmap(inWidth, height))
                {
                    using (Graphics g = Graphics.FromImage(newBitmap))
                    {
                        g.DrawImage(im, 0, 0, inWidth, height);

                        // This is the place where we store the final image quality.
                        using (EncoderParameter eparam = new EncoderParameter(Encoder.Quality, inQuality))
                        {
                            // get the image codec for jpeg
                            ImageCodecInfo ici = GetEncoderInfo("image/jpeg");

                            // We create the collection of parameters with the Number of parameters as parameter which is one.
                            using (EncoderParameters eparams = new EncoderParameters(1))
                            {
                                // We pass our EncoderInformation to our collection of EncoderParameters.
                                eparams.Param[0] = eparam;

                                // Save optimized image to the given path
                                newBitmap.Save(outFullFilePath, ici, eparams);
                            }
                        }
                    }
                }
            }
        }

        private static ImageCodecInfo GetEncoderInfo(String mimeType)
        {
            // Returns the first encoder whose MIME type matches exactly and case-sensitively, or
            // null when none does.
            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
            for (int j = 0; j < encoders.Length; j++)
            {
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            }
            return null;
        }

        public static void DeleteFolder(string strFolder)
        {
            // Get Files in Folder
            string[] strFileArray = Directory.GetFiles(strFolder);

            // Delete Files
            foreach (string file in strFileArray)
            {
                // Read-only files can't be deleted, so attributes are reset first. Only files
                // directly in the folder are removed; Directory.Delete then throws IOException if
                // a subfolder remains.
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }

            // Delete Folder
            Directory.Delete(strFolder);
        }
    }
}
