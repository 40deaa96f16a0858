/*
 * Main window. On construction it points the app at a local config file, sets the UI language,
 * sizes itself for the OS, binds the shared shell view model, and picks the first child view from
 * a check of the configuration files.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using Alreren.NetConfigurator.Engine.Validation;
using Alreren.NetConfigurator.Globalization;
using Alreren.NetConfigurator.UI.Common;
using Alreren.NetConfigurator.UI.Model;
using Alreren.NetConfigurator.UI.Util;

namespace Alreren.NetConfigurator.UI
{
    public partial class Shell : Window
    {
        private const string APP_CONFIG_NAME = "app.config";

        public Shell()
        {
            InitializeComponent();
            // Must run before SetLang, whose GetAppLang reads AppSettings; the config file path
            // has to be set before settings are first read.
            SetAppConfig();
            SetLang();
            AdjustUI();
            // Reading ShellViewModel here creates it, and SetChild on the next line depends on
            // that.
            DataContext = ViewModelLocator.ShellViewModel;
            ViewModelLocator.SetChild(GetStartView());
        }

        /// <summary>
        /// The catalogue check's results when either catalogue file is invalid, else Home.
        /// </summary>
        private static IChildView GetStartView()
        {
            var validation = new ConfigurationFileValidator().Validate();

            // An empty result list also counts as all valid and opens Home.
            return validation.All(r => r.IsValid)
                ? ViewRepository.Get.Home()
                : ViewRepository.Get.ResultValidationFile(new ResultValidationFileCollection(validation));
        }

        private void AdjustUI()
        {
            var os = OS.GetPlatformVersion();
            if (os == OSPlatformVersion.WindowsXP)
            {
                // This fixed height is used only on Windows XP; other platforms keep the height
                // set in XAML.
                this.Height = 265;
            }
        }

        private string GetAppLang()
        {
            // A non-empty "lang" setting wins; otherwise the thread culture's two-letter code is
            // used, for example "en" for English (US).
            var lang = !string.IsNullOrEmpty(ConfigurationManager.AppSettings.Get("lang"))
                ? ConfigurationManager.AppSettings.Get("lang")
                : Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;
            Trace.WriteLine(string.Format("lang = {0}", string.IsNullOrEmpty(lang) ? "null" : lang), "Shell.GetAppLang");
            return lang;
        }

        private void SetAppConfig()
        {
            var configFile = AppDomain.CurrentDomain.BaseDirectory + APP_CONFIG_NAME;

            if (File.Exists(configFile))
            {
                AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", configFile);
            }
        }

        private void SetLang()
        {
            Labeler.Setup(GetAppLang());
        }
    }
}
