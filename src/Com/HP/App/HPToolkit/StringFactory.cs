using System.Resources;
using System.IO;
using System.Globalization;
using System.Threading;
using Com.HP.App.HPAppTools;

namespace Com.HP.App.HPToolkit
{
    /**
    * This class retrieves a the GlobalStrings.properties containing all
    * of the Strings and their translations. The appropriate
    * translation or default local is determined by the Locale.

    */
    public class StringFactory
    {

        /*
            An instance of ResourceManager that loads the localized key/value strings.
        */
        private ResourceManager _res;
        private string _propertiesFilename;
        private string _textDirection;
        private string _specialCaseCountry;
        private CultureInfo  _locale;

        public StringFactory(string propertiesFilename, string propertiesPath)
        {
            Log.WriteLine("StringFactory:  propertiesFilename = " + propertiesFilename + ", propertiesPath = " + propertiesPath);

            // CurrentUICulture.Name holds a single name, so the comma and quality splitting below
            // sees one entry.
            string localeString = CultureInfo.CurrentUICulture.Name;
            CultureInfo preferredCulture = RetrievePreferredCulture(localeString);

            if (propertiesFilename == null)
            {
                propertiesFilename = "GlobalStrings.properties";
            }

            if (preferredCulture == null)
            {
                // Falls back to en-US when no culture was found.
                preferredCulture = new CultureInfo("en-US");
            }

            _propertiesFilename = propertiesPath + "\\" + propertiesFilename;

            try
            {
                // Rebuilds a language-region culture; if the region cannot be found, it falls back
                // to en-US.
                _locale = new CultureInfo(preferredCulture.TwoLetterISOLanguageName + "-" + new RegionInfo(preferredCulture.LCID).TwoLetterISORegionName);
            }
            catch (System.Exception e)
            {
                _locale = new CultureInfo("en-US");

                Log.WriteLine("Error: " + e.Message);
            }

            // The zh-CHT and zh-CHS names are kept as they are, and Country then reports "tw" or
            // "cn" instead of a region lookup.
            if (preferredCulture.Name.Equals("zh-CHT") || preferredCulture.Name.Equals("zh-CHS"))
            {
                _locale = preferredCulture;
                if (preferredCulture.Name.EndsWith("CHT"))
                { // TW
                _specialCaseCountry = "tw";
                }
                else
                { // CN
                    _specialCaseCountry = "cn";
                }
           }

            Log.WriteLine("StringFactory: setting System.Threading.Thread.CurrentThread.CurrentUICulture = " + _locale.ToString());

            // Changes the UI culture of the calling thread, not only of this object.
            System.Threading.Thread.CurrentThread.CurrentUICulture = _locale;

            Log.WriteLine("StringFactory:  Creating resource manager...");
            // Takes the bare file name as the base name, and the properties path as the directory.
            _res = ResourceManager.CreateFileBasedResourceManager(propertiesFilename, propertiesPath + Path.DirectorySeparatorChar, null);
        }

        public CultureInfo CurrentCulture
        {
            get
            {
                return _locale;
            }
        }

        public virtual string Language
        {
            get
            {
                return _locale.TwoLetterISOLanguageName;
            }
        }

        public virtual string Country
        {
            get
            {
                if (_specialCaseCountry != null)
                {
                    return _specialCaseCountry;
                }

                RegionInfo region = new RegionInfo(_locale.LCID);
                return region.TwoLetterISORegionName;
            }
        }

        public virtual string TextDirection
        {
            get
            {
                return _textDirection;
            }
            set
            {
                _textDirection = value;
            }
        }

        protected CultureInfo RetrievePreferredCulture(string locales)
        {
            string[] localeArray = locales.Split(',');
            CultureInfo preferredLocale = null;

            int n = 0;
            // Loops until a culture is found; if no entry gives one, the index runs past the end
            // and throws.
            while (preferredLocale == null)
            {
                preferredLocale = RetrieveCulture(localeArray[n]);
                n++;
            }

            return preferredLocale;
        }

        protected CultureInfo RetrieveCulture(string locale)
        {
            string[] localeAndQuality = locale.Split(';');
            string localeString = localeAndQuality[0];

            // Side effect: each candidate sets TextDirection, so the last one tried decides it.
            SetTextDirectionBasedOnLanguage(localeString);

            CultureInfo culture;

            if (localeString.Equals("zh-CHT") || localeString.Equals("zh-CHS"))
            {
                culture = System.Globalization.CultureInfo.CurrentUICulture;
            }
            else
            {
                // CreateSpecificCulture throws for an unknown name instead of returning null.
                culture = System.Globalization.CultureInfo.CreateSpecificCulture(localeString);
            }
            
            return culture;
        }

        /**
        * Helper method for determining if the passed in langage is normally
        * Right-to-Left (RTL) and then setting it as the text direction.

        * @param lang The language whose direction is being determined.
        */

        protected void SetTextDirectionBasedOnLanguage(string lang)
        {
            if (lang.ToUpper().StartsWith("AR") || lang.ToUpper().StartsWith("HE"))
            {
                this.TextDirection = "rtl";
            }
            else
            {
                this.TextDirection = "ltr";
            }
        }

        /**
        * This gets the value for the key "element" from the current loaded
        * language file. It then replaces text passed from the parameter
        * with the value retrieved. It does not localize the parameter text.

        * If the key is not found, it simply returns text noting that the key
        * was missing.

        * @param element The key for retrieving the text.
        * @param parameter The value for replacing the '$' in the key
        * retrieved from the language bundle.
        */
        public virtual string GetString(string element, string parameter)
        {
            string temp = GetString(element);
            int index = temp.IndexOf("$");
            if (index > -1)
            {
                // Only the first "$" is replaced. Example: "Run $ now" with "App" gives "Run App
                // now".
                temp = temp.Substring(0, index) + parameter + temp.Substring(index + 1);
            }

            return temp;
        }

        /**
        * This gets the value for the key "element" from the current loaded
        * language file. If the key is not found, it simply returns text
        * noting that the key was missing.

        * @param element The key for retrieving the text.
        */
        public virtual string GetString(string element)
        {
            string temp = null;
            try
            {
                temp = this._res.GetString(element, this._locale);

                if (temp == null)
                {
                    // A missing key returns a marker text instead of null, so callers can always
                    // use the result.
                    return "Key " + element + " not found.";
                }

                return temp;
            }
            catch (System.Exception mse)
            {
                Log.WriteLine(mse.Message);
                return "Key " + element + " not found.";
            }
        }
    }
}
