/*
 * Checks that the dialogs object the factory creates hands a string back unchanged through
 * TestMethodString.
 */
using Xunit;

namespace TelnoVik.KZ.COM.Tests
{
    public class KZFactoryTests
    {
        [Fact]
        public void DialogsCreatedByTheFactoryAnswerTheScriptsTestCall()
        {
            var dialogs = (DialogsImpl)new KZFactory().CreateDialogs();

            Assert.Equal("hello", dialogs.TestMethodString("hello"));
        }
    }
}
