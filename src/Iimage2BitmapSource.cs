/*
 * Turns an Emgu CV image into a WPF BitmapSource by taking its GDI+ Bitmap, getting a GDI bitmap
 * handle from it, and building the WPF image from that handle.
 */
using System;
using System.Windows.Media.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Drawing;
using System.Windows;

namespace Change_UMat2Mat_Mat2UMat
{
    using Emgu.CV;

    class Iimage2BitmapSource
    {
        /// <summary>
        /// GetHbitmap allocates a GDI handle that the caller must free, so Convert releases it
        /// through this import once the BitmapSource exists.
        /// </summary>
        [DllImport("gdi32")]
        private static extern int DeleteObject(IntPtr o);

        public static BitmapSource Convert(IImage image)
        {
            using (System.Drawing.Bitmap source = image.Bitmap)
            {
                IntPtr ptr = source.GetHbitmap(); //obtain the Hbitmap

                BitmapSource bs = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                  ptr,
                  IntPtr.Zero,
                  Int32Rect.Empty,
                  BitmapSizeOptions.FromEmptyOptions());

                DeleteObject(ptr); //release the HBitmap

                return bs;
            }
        }
    }
}
