/*
 * Checks when a field-mapping control counts its choice as made. A required control needs a real
 * field picked, and an empty string does not count; an unrequired control passes. In update mode
 * only a checked control asks for a field, and unchecking it clears the field value to null.
 */
using System.Collections;
using ImportField;
using Xunit;

namespace HObO.Tests
{
    public class FieldcontrolTests
    {
        [Fact]
        public void RequiredFieldNeedsARealChoice()
        {
            Fieldcontrol ctl = new Fieldcontrol();
            ctl.SetFields(new ArrayList { "WellID", "Depth" });
            Assert.False(ctl.HasRequired());
            ctl.FieldValue = "";
            Assert.False(ctl.HasRequired());
            ctl.Required = false;
            Assert.True(ctl.HasRequired());
            ctl.Required = true;
            ctl.FieldValue = "Depth";
            Assert.True(ctl.HasRequired());
            Assert.Equal("Depth", ctl.FieldValue);
        }

        [Fact]
        public void UpdateModeAsksOnlyForCheckedFields()
        {
            Fieldcontrol ctl = new Fieldcontrol();
            ctl.SetFields(new ArrayList { "WellID", "Depth" });
            ctl.UpdateValue = true;
            Assert.True(ctl.HasRequired());
            ctl.Checked = true;
            Assert.False(ctl.HasRequired());
            ctl.FieldValue = "WellID";
            Assert.True(ctl.HasRequired());
            Assert.Equal("WellID", ctl.FieldValue);
            ctl.Checked = false;
            Assert.Null(ctl.FieldValue);
        }
    }
}
