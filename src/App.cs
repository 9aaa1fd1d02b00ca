using System.Windows;
using System.Windows.Controls;

namespace Change_UMat2Mat_Mat2UMat
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
    }
}
