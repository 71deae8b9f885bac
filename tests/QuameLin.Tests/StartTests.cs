/*
 * Checks EncDec without the server: Enc changes a request named in the set when its flag is false
 * and Dec restores it, while a true flag or a name outside the set leaves the text unchanged.
 */
using System.Collections.Specialized;
using System.IO;
using QuameLin;
using ServerIO;
using Xunit;

namespace QuameLin.Tests
{
    public class StartTests
    {
        [Fact]
        public void EncDec_encrypts_the_four_sensitive_requests_over_http_and_round_trips()
        {
            string[] set = { "AuthLogin", "UserRegister", "UserUpdate", "ObjectUpdate" };
            string json = "{\"email\":\"a@b.c\",\"password\":\"x\",\"id_installation\":0}";
            string wire = new EncDec().Enc(json, false, "AuthLogin", set);
            Assert.NotEqual(json, wire);
            Assert.Equal(json, new EncDec().Dec(wire, false, "AuthLogin", set));
            Assert.Equal(json, new EncDec().Enc(json, true, "AuthLogin", set));
            Assert.Equal(json, new EncDec().Enc(json, false, "ObjectList", set));
        }
    }
}
