using System;

using Licensing;

using Xunit;

namespace Raizer2.Service.Tests
{
    public class LicensingTests
    {
        [Fact]
        public void AKeyUnpacksToItsFeatureAndExpiryOnThisMachine()
        {
            // The time is in whole seconds and UTC, so the unpacked value can be compared exactly.
            var expiration = new DateTime(2031, 5, 6, 7, 8, 9, DateTimeKind.Utc);
            var key = License.GenerateKey(Machine.Info, expiration, Feature.Advanced);

            Assert.Equal(16, key.Length);
            Assert.Equal((Feature.Advanced, expiration), License.Unpack(key));
        }

        [Fact]
        public void UnpackRefusesAKeyOfAnotherLengthAnotherMachineOrABrokenChecksum()
        {
            var expiration = DateTime.UtcNow.AddDays(1);
            // Flipping the lowest bit gives a machine number one bit away from this one.
            var otherMachine = License.GenerateKey(Machine.Info ^ 1, expiration, Feature.Base);
            var broken = Convert.FromBase64String(Support.Key(Feature.Base, expiration));
            // A 16-character key decodes to at least 10 bytes, so index 9 exists. Re-encoding
            // keeps the length, so only the check on the content can refuse it.
            broken[9] ^= 0xFF;

            Assert.Equal("The key must be 16 characters.", Assert.Throws<ArgumentException>(() => License.Unpack("QUJD")).Message);
            Assert.Equal("The key is invalid.", Assert.Throws<ArgumentException>(() => License.Unpack(otherMachine)).Message);
            Assert.Equal("The key is invalid.", Assert.Throws<ArgumentException>(() => License.Unpack(Convert.ToBase64String(broken))).Message);
        }

        [Fact]
        public void MachineInfoIsTheSameWhenWorkedOutAfresh()
        {
            // A new application domain works the number out again from the machine.
            var domain = AppDomain.CreateDomain("again", null, AppDomain.CurrentDomain.SetupInformation);
            // DoCallBack needs a delegate that can cross domains, which a static method with no
            // captured state provides. The result comes back through SetData and GetData.
            domain.DoCallBack(StoreMachineInfo);

            Assert.Equal(Machine.Info, (uint)domain.GetData("info"));
            AppDomain.Unload(domain);
        }

        static void StoreMachineInfo() => AppDomain.CurrentDomain.SetData("info", Machine.Info);
    }
}
