/*
 * On a button click, loads image.jpg, copies it into a UMat, converts that to YUV, copies it back
 * to a Mat and thresholds it, showing each stage in its own image control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Change_UMat2Mat_Mat2UMat
{
    using Emgu.CV;
    using Emgu.CV.Structure;
    using Emgu.CV.CvEnum;

    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void mBtn_Click(object sender, RoutedEventArgs e)
        {
            var image0 = CvInvoke.Imread("image.jpg", LoadImageType.Color);
            mImgMat0.Source = Iimage2BitmapSource.Convert(image0);

            var image1 = new UMat();
            // DepthType.Default keeps the source depth, so only the container type changes here.
            image0.ConvertTo(image1, DepthType.Default);  // change Mat to UMat
            CvInvoke.CvtColor(image1, image1, ColorConversion.Bgr2Yuv);
            mImgUMat.Source = Iimage2BitmapSource.Convert(image1);
            var image2 = image1.ToMat(AccessType.Fast);  // change UMat to Mat
            // ToZero sets every channel value at or below 127 to 0 and keeps the rest.
            CvInvoke.Threshold(image2, image2, 127, 255, ThresholdType.ToZero);
            mImgMat1.Source = Iimage2BitmapSource.Convert(image2);
            image2.Dispose();
            image1.Dispose();
            image0.Dispose();
        }
    }
}
