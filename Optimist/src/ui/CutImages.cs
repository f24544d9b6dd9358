/*
 * Builds small cut-type pictures from PNGs embedded in the assembly. GetImage asks GetLeftImage
 * and GetRightImage for the two halves and draws them side by side on a new white bitmap. The
 * right half is the same resource as the left, mirrored horizontally. Loading goes through
 * GetEmbeddedBitmap and GetEmbeddedResourceStream. A missing resource becomes an exception that
 * lists every resource name the assembly holds.
 */
namespace  Optimist.ui
{
    using System;
    using System.Reflection;
    using OptimistCore;

    internal class CutImages
    {
        /// <summary>
        /// The caller owns the returned bitmap. Both source images are disposed here once they have
        /// been drawn.
        /// </summary>
        internal static System.Drawing.Image GetImage(cut_type iCutTypeLeft, cut_type iCutTypeRight)
        {
            System.Drawing.Image imageLeft = GetLeftImage(iCutTypeLeft);
            System.Drawing.Image imageRight = GetRightImage(iCutTypeRight);

            int iLeftWidth = 0;
            if (imageLeft != null)
            {
                iLeftWidth = imageLeft.Width;
            }

            int iRightWidth = 0;
            if (imageRight != null)
            {
                iRightWidth = imageRight.Width;
            }

            // Width is the two halves plus 3 spare pixels, so two 20-pixel halves give 43. With
            // both cut types ctNone the result is a blank 3x1 bitmap.
            int iImageWidth = iLeftWidth + iRightWidth + 3;

            // Height is 1 plus the left image's height, or the right image's height when there is
            // no left image. The right image's height is not consulted when both exist.
            int iImageHeight = 1;
            if (imageLeft != null)
            {
                iImageHeight += imageLeft.Height;
            }
            else if (imageRight != null)
            {
                iImageHeight += imageRight.Height;
            }

            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(iImageWidth, iImageHeight);
            System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(bmp);
            gr.Clear(System.Drawing.Color.White);

            if (imageLeft != null)
            {
                gr.DrawImage(imageLeft, new System.Drawing.Point(0, 0));
            }

            if (imageRight != null)
            {
                gr.DrawImage(imageRight, new System.Drawing.Point(iLeftWidth, 0));
            }

            gr.Dispose();
            imageLeft?.Dispose();
            imageRight?.Dispose();
            return bmp;
        }

        internal static System.Drawing.Image GetLeftImage(cut_type iCutType)
        {
            if (iCutType == cut_type.ctNone)
            {
                return null;
            }

            // The resource name is the enum's integer value, so a value of 2 loads
            // "Optimist.ui.CutControl.Images.2.png".
            return GetEmbeddedBitmap(((int)iCutType).ToString() + ".png");
        }

        internal static System.Drawing.Image GetRightImage(cut_type iCutType)
        {
            System.Drawing.Image img = GetLeftImage(iCutType);
            if (img != null)
            {
                img.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipX);
            }

            return img;
        }

        private static System.Drawing.Bitmap GetEmbeddedBitmap(string sName)
        {
            return new System.Drawing.Bitmap(GetEmbeddedResourceStream("Optimist.ui.CutControl.Images." + sName));
        }

        private static System.IO.Stream GetEmbeddedResourceStream(string sResourceName)
        {
            try
            {
                System.IO.Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(sResourceName);
                if (stream == null)
                {
                    // The catch below also catches this throw, so a missing resource ends up in
                    // the exception that lists the available names.
                    throw new ApplicationException("Resource stream is nothing");
                }

                return stream;
            }
            catch (Exception ex)
            {
                string sAvailable = string.Join(Environment.NewLine, Assembly.GetExecutingAssembly().GetManifestResourceNames());
                throw new ApplicationException("Embedded resource load failed (" + sResourceName + ")" + Environment.NewLine + "Available:" + Environment.NewLine + sAvailable, ex);
            }
        }
    }
}
