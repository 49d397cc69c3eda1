/*
 * Settings page for weather location, units and refresh. SetAttribute keeps the WeatherSetting it
 * is given, loads city and postal-code lists through LocationProvider, fills two combos from them
 * and sets the radio buttons, then hooks the change events. GetAttribute starts from that kept
 * object, so fields this page does not show keep their values. It fills the location details from
 * the list entry at the chosen combo index. SetAttribute must run before GetAttribute, and each
 * combo must stay in the same order as its list, since the two share indexes.
 */
using System;
using System.Windows.Forms;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.GUI
{
    public partial class UctrlWeatherSetting : UserControl
    {
        public SettingChanged OnChanged;
        public bool Changed = false;
        /// <summary>
        /// Base object that GetAttribute fills in; it is null until SetAttribute runs.
        /// </summary>
        private WeatherSetting weatherSetting;
        private Cities cities;
        /// <summary>
        /// Postal-code locations, indexed in step with cboBoxZipcode.
        /// </summary>
        private Cities zipcodes;

        public UctrlWeatherSetting()
        {
            InitializeComponent();
            this.InitUIString();
        }

        /// <summary>
        /// 初始化界面文字的多语言
        /// </summary>
        private void InitUIString()
        {
            this.grpBoxWeather.Text = Languages.FmtResString("uctrlWeatherSettinggrpBoxWeatherText");
            this.rdoBtnAuto.Text = Languages.FmtResString("uctrlWeatherSettingrdoBtnAutoText");
            this.rdoBtnCity.Text = Languages.FmtResString("uctrlWeatherSettingrdoBtnCityText");
            this.rdoBtnZipcode.Text = Languages.FmtResString("uctrlWeatherSettingrdoBtnZipcodeText");
            this.ckBoxRefresh.Text = Languages.FmtResString("uctrlWeatherSettingckBoxRefreshText");
            this.lblHours.Text = Languages.FmtResString("StringHours");
            this.grpBoxUnit.Text = Languages.FmtResString("uctrlWeatherSettinggrpBoxUnitText");
            this.rdoBtnCentigrade.Text = Languages.FmtResString("uctrlWeatherSettingrdoBtnCentigradeText");
            this.rdoBtnFahrenheit.Text = Languages.FmtResString("uctrlWeatherSettingrdoBtnFahrenheitText");
        }

        /// <summary>
        /// 设置控件属性，城市列表来自 cities.json，邮编列表来自 zipcode.txt
        /// </summary>
        public void SetAttribute(WeatherSetting settings, string citiesJson, string zipFile)
        {
            this.weatherSetting = settings;
            this.cities = LocationProvider.GetLocations(citiesJson);
            this.zipcodes = LocationProvider.GetLocations(zipFile);
            // Items are added in list order, so combo index i names list entry i.
            foreach (Location location in this.cities)
                this.cboBoxCity.Items.Add(location.Name);
            foreach (Location location in this.zipcodes)
                this.cboBoxZipcode.Items.Add(location.Name);

            this.rdoBtnAuto.Checked = settings.autolocation;
            // Any citytype other than "zipcode", including null, selects city mode.
            this.rdoBtnCity.Checked = !settings.autolocation && settings.citytype != "zipcode";
            this.rdoBtnZipcode.Checked = !settings.autolocation && settings.citytype == "zipcode";
            // FindIndex returns -1 when the saved name is absent, which leaves the combo
            // unselected; both combos are searched with the same cityname.
            this.cboBoxCity.SelectedIndex = this.cities.FindIndex(c => c.Name == settings.cityname);
            this.cboBoxZipcode.SelectedIndex = this.zipcodes.FindIndex(c => c.Name == settings.cityname);
            this.rdoBtnCentigrade.Checked = !settings.Fahrenheit;
            this.rdoBtnFahrenheit.Checked = settings.Fahrenheit;
            this.ckBoxRefresh.Checked = settings.refreshinterval;
            this.numHours.Value = settings.hours;

            this.rdoBtnAuto.CheckedChanged += new EventHandler(this.ctlChanged);
            this.rdoBtnCity.CheckedChanged += new EventHandler(this.ctlChanged);
            this.rdoBtnZipcode.CheckedChanged += new EventHandler(this.ctlChanged);
            this.cboBoxCity.SelectedIndexChanged += new EventHandler(this.ctlChanged);
            this.cboBoxZipcode.SelectedIndexChanged += new EventHandler(this.ctlChanged);
            this.rdoBtnFahrenheit.CheckedChanged += new EventHandler(this.ctlChanged);
            this.ckBoxRefresh.CheckedChanged += new EventHandler(this.ctlChanged);
            this.numHours.ValueChanged += new EventHandler(this.ctlChanged);
        }

        /// <summary>
        /// 获取控件属性；代理等本页没有的设置保持原值
        /// </summary>
        public WeatherSetting GetAttribute()
        {
            WeatherSetting settings = this.weatherSetting;
            settings.autolocation = this.rdoBtnAuto.Checked;
            // Auto mode still records "city" as the type.
            settings.citytype = this.rdoBtnZipcode.Checked ? "zipcode" : "city";
            ComboBox box = this.rdoBtnZipcode.Checked ? this.cboBoxZipcode : this.cboBoxCity;
            // With auto location, or with nothing selected, the saved name, station, country and
            // coordinates are kept unchanged.
            if (!settings.autolocation && box.SelectedIndex >= 0)
            {
                // For example, in zipcode mode with the third entry chosen, this reads
                // zipcodes[2].
                Location location = (this.rdoBtnZipcode.Checked ? this.zipcodes : this.cities)[box.SelectedIndex];
                settings.cityname = location.Name;
                settings.station = location.Station;
                settings.contry = location.Country;
                settings.latitude = location.Latitude;
                settings.longitude = location.Longitude;
            }
            // Centigrade and Fahrenheit are stored as two separate flags, each taken from its own
            // radio button.
            settings.Centigrade = this.rdoBtnCentigrade.Checked;
            settings.Fahrenheit = this.rdoBtnFahrenheit.Checked;
            settings.refreshinterval = this.ckBoxRefresh.Checked;
            settings.hours = (int)this.numHours.Value;
            return settings;
        }

        private void ctlChanged(object sender, EventArgs e)
        {
            this.Changed = true;
            if (OnChanged != null) OnChanged();
        }
    }
}
