using System;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;

namespace AnalyzeBin
{
    /// <summary>
    /// About.xaml の相互作用ロジック
    /// </summary>
    public partial class About : Window
    {
        public About()
        {
            InitializeComponent();
            // Making the window its own DataContext lets the XAML bind to these properties by
            // name.
            this.DataContext = this;
        }
        public string ApplicationName
        {
            get
            {
                var attribute = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute));
                // A missing title attribute gives an empty string rather than null.
                return attribute != null ? attribute.Title : "";
            }
        }
        public string VersionInfo
        {
            get
            {
                Version version = Assembly.GetExecutingAssembly().GetName().Version;
                // The prefix stays even with no version, giving just "Version ".
                return "Version " + (version != null ? version.ToString() : "");
            }
        }
        public string CopyRight
        {
            get
            {
                //_は表示されないので置き換える
                return (((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute)))?.Copyright + "\r\nAll rights reserved.").Replace("_", "__");
            }
        }
    }
}
