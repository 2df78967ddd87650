/*
 * Custom entry point that creates the shared CommonData store, carries user settings over from an
 * earlier install once, then starts WPF on MainWindow.
 */
using AnalyzeBin.Properties;
using System;
using System.Windows;

namespace AnalyzeBin
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        //データ保存クラス
        public static CommonData CmData;

        [STAThread]
        public static void Main()
        {
            CmData = new CommonData();
            //設定ファイルが最新でない時は、アップグレードして設定ファイルを引き継ぐ
            if (!Settings.Default.IsUpgrade)
            {
                // Upgrade pulls in settings from a previous version; saving IsUpgrade as true
                // keeps this from repeating on later launches.
                Settings.Default.Upgrade();
                Settings.Default.IsUpgrade = true;
                Settings.Default.Save();
            }
            App app = new App();
            app.InitializeComponent();
            app.StartupUri = new Uri("MainWindow.xaml", UriKind.Relative);
            app.Run();
        }
    }
}
