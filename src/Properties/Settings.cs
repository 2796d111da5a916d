using System.ComponentModel;
using System.Configuration;

namespace norvoTec.Properties {
    
    internal sealed partial class Settings {
        
        // Mono saves a setting that still holds its default value as empty: give each one its value before saving.
        protected override void OnSettingsSaving(object sender, CancelEventArgs e) {
            foreach (SettingsPropertyValue value in this.PropertyValues) {
                value.PropertyValue = value.PropertyValue;
            }
            base.OnSettingsSaving(sender, e);
        }
    }
}
