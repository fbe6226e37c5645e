/*
 * Serves localized strings from the TorroFen.Resources.Lang resources through one shared, lazily
 * created instance. The indexer looks a name up for the current UI culture and returns null if it
 * is absent. ChangeLanguage sets both current cultures, then raises PropertyChanged with the name
 * item[] so listeners can re-read the indexer.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace TorroFen.Common
{
    class LanguageManager : INotifyPropertyChanged
    {
        /// <summary>
        /// Lazy creates the shared instance on first access to Instance; the public constructor
        /// still allows separate instances.
        /// </summary>
        private static readonly Lazy<LanguageManager> _lazy = new Lazy<LanguageManager>(() => new LanguageManager());

        private readonly ResourceManager _resourceManager;

        public static LanguageManager Instance
        {
            get { return _lazy.Value; }
        }
        public LanguageManager()
        {
            _resourceManager = new ResourceManager("TorroFen.Resources.Lang", typeof(LanguageManager).Assembly);
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        public string? this[string name]
        {
            get
            {
                if (name == null)
                    throw new System.ArgumentNullException(nameof(name));
                // GetString uses CultureInfo.CurrentUICulture, which is why ChangeLanguage must
                // set it before raising the event.
                return _resourceManager.GetString(name);
            }
        }

        public void ChangeLanguage(CultureInfo cultureInfo)
        {
            CultureInfo.CurrentCulture = cultureInfo;
            CultureInfo.CurrentUICulture = cultureInfo;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("item[]"));
        }
    }
}
