namespace MyMoney.Properties {
	using System.Collections.Specialized;
	using System.Configuration;

	/// <summary>
	/// The user's settings: QueryText is the SQL window's query history, newest first.
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase {
		private static Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default {
			get { return defaultInstance; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?><ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
		public StringCollection QueryText {
			get { return (StringCollection)this["QueryText"]; }
			set { this["QueryText"] = value; }
		}

		/// <summary>
		/// Mono saves only the settings that were assigned, not a collection changed in place, as
		/// the SQL window changes QueryText; so it is assigned again before saving.
		/// </summary>
		public override void Save() {
			this["QueryText"] = this["QueryText"];
			base.Save();
		}
	}
}
