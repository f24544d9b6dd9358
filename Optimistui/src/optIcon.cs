/*
 * Turns an optStdIcon value into a Bitmap loaded from a PNG embedded in the executing assembly
 * under the "Optimist.ui.EmbeddeBitmaps." prefix. None, and any value without its own case, give a
 * blank 16 by 16 bitmap instead. Each call builds a new Bitmap, so the caller owns it and should
 * dispose it. A missing resource surfaces as an ApplicationException whose message lists every
 * resource name in the assembly.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.IO;

namespace Optimist.ui
{
    public class optIcon
    {

        public static Bitmap Create(optStdIcon iIcon)
        {
            switch (iIcon)
            {
                case optStdIcon.None:
                    return new Bitmap(16, 16);

                case optStdIcon.Print:
                    return GetEmbeddedBitmap("Printer.png");

                case optStdIcon.Exit:
                    return GetEmbeddedBitmap("Exit.png");

                case optStdIcon.Cancel:
                    return GetEmbeddedBitmap("Cancel.png");

                case optStdIcon.New:
                    return GetEmbeddedBitmap("New.png");

                case optStdIcon.Open:
                    return GetEmbeddedBitmap("Open.png");

                case optStdIcon.Save:
                    return GetEmbeddedBitmap("Save.png");

                case optStdIcon.SaveAs:
                    return GetEmbeddedBitmap("SaveAs.png");

                case optStdIcon.Execute:
                    return GetEmbeddedBitmap("Execute.png");

                case optStdIcon.Delete:
                    return GetEmbeddedBitmap("Delete.png");

                case optStdIcon.Add:
                    return GetEmbeddedBitmap("Add.png");

                case optStdIcon.Copy:
                    return GetEmbeddedBitmap("Copy.png");

                case optStdIcon.Mandatory:
                    return GetEmbeddedBitmap("Mandatory.png");

                case optStdIcon.Apply:
                    return GetEmbeddedBitmap("Apply.png");

                case optStdIcon.Undo:
                    return GetEmbeddedBitmap("Undo.png");

                case optStdIcon.Edit:
                    return GetEmbeddedBitmap("Edit.png");

                case optStdIcon.Up:
                    // Resource names are passed exactly as written, so this one and "down.png"
                    // must match lowercase embedded names.
                    return GetEmbeddedBitmap("up.png");

                case optStdIcon.Down:
                    return GetEmbeddedBitmap("down.png");

                case optStdIcon.Options:
                    return GetEmbeddedBitmap("Options.png");
                default:
                    return new Bitmap(16, 16);
            }
        }


        private static Bitmap GetEmbeddedBitmap(string sName)
        {
            // For example, Save gives "Optimist.ui.EmbeddeBitmaps.Save.png". The stream is not
            // closed here, because a GDI+ Bitmap built from a stream needs that stream for its
            // whole lifetime.
            return new Bitmap(GetEmbeddedResourceStream("Optimist.ui.EmbeddeBitmaps." + sName));
        }


        private static Stream GetEmbeddedResourceStream(string sResourceName)
        {

            Stream sm;
            string s;

            try
            {
                sm = Assembly.GetExecutingAssembly().GetManifestResourceStream(sResourceName);
                // GetManifestResourceStream returns null for an unknown name rather than throwing,
                // so the null is turned into an exception here.
                if (sm == null)
                {
                    throw new ApplicationException("Resource stream is nothing");
                }
                else
                {
                    return sm;
                }
            }
            catch (Exception ex)
            {
                // The null check above throws inside the try, so it lands here too and becomes the
                // inner exception. The new message appends all manifest resource names, one per
                // line, so a misnamed file is easy to spot.
                s = String.Join("\r\n", Assembly.GetExecutingAssembly().GetManifestResourceNames());
                throw new ApplicationException("Embedded resource load failed (" + sResourceName + ")\r\nAvailable:\r\n" + s, ex);
            }

        }



    }
}
