using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace RenbeRix.Tests
{
    public class LaunchStateTests
    {
        [Fact]
        public void FreeEditionRecordsTheFirstPstItExportsEncrypted()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\" + Kernel_Email_Converter.strRKeyFree))
            {
                key.DeleteValue("v5", false);
            }
            CForLaunchUp.funToReadLaunchState();
            Assert.True(CForLaunchUp.m_bFreeVersion);
            Assert.Equal("Obveza Free PST Converter", CForLaunchUp.m_Universal_Name);

            using (Export_Operation export = new Export_Operation())
            {
                MethodInfo validate = typeof(Export_Operation).GetMethod("funToValidateLicenseFree", BindingFlags.Instance | BindingFlags.NonPublic);
                Assert.True((bool)validate.Invoke(export, new object[] { "ROOT-1", "first.pst" }));
            }

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\" + Kernel_Email_Converter.strRKeyFree))
            {
                string stored = (string)key.GetValue("v5");
                Assert.DoesNotContain("ROOT-1", stored);
                string list = AesOperation.Decrypt(stored, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                Assert.Equal("ROOT-1", AesOperation.Decrypt(list, Export_Operation.funToIV(), Export_Operation.funToAESKEY()));
            }
        }
    }
}
