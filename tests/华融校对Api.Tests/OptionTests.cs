/*
 * Tests the shared Option singleton. Core, PostCore and MainWidth setters clamp values that are
 * out of range: 0, 0 and 100 give 1, 1 and 300, and large values give the processor count and
 * 1000. A change raises PropertyChanged and outlives Save plus a Settings reload.
 */
using System;
using System.Collections.Generic;
using Xunit;
using 华融校对Api;
using 华融校对Api.Properties;

namespace 华融校对Api.Tests
{
    public class OptionTests
    {
        [Fact]
        public void Option_KeepsCoresAndWidthWithinTheirRanges()
        {
            var option = Option.Instance;
            option.Core = 0;
            option.PostCore = 0;
            option.MainWidth = 100;
            Assert.Equal(new[] { 1, 1, 300 }, new[] { option.Core, option.PostCore, option.MainWidth });

            option.Core = 1000;
            option.PostCore = 1000;
            option.MainWidth = 5000;
            Assert.Equal(new[] { Environment.ProcessorCount, Environment.ProcessorCount, 1000 }, new[] { option.Core, option.PostCore, option.MainWidth });
        }

        [Fact]
        public void Option_PassesOnPropertyChangedAndSavePersists()
        {
            var changed = new List<string>();
            Option.Instance.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            Option.Instance.MainWidth = 555;
            Assert.Contains(nameof(Option.MainWidth), changed);

            Option.Instance.Save();
            Option.Instance.MainWidth = 600;
            // Setting 600 after Save and then reloading Settings.Default must bring back 555, so
            // the test expects MainWidth to read through to the saved settings.
            Settings.Default.Reload();

            Assert.Equal(555, Option.Instance.MainWidth);
        }
    }
}
