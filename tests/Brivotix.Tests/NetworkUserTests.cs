/*
 * Signs users in through the VALIDATE and PRE_VALIDATE commands that Printer sends to the service,
 * with directory sign-in and directory groups switched on. NetworkServerFixture starts the service
 * once for the class, from the usual settings with three replacements. The test constructor makes
 * sure three network users and a Printing group exist in the database, and each test reads Result
 * and the rights fields from the reply dictionary.
 */
using System;
using System.Collections.Generic;
using Brivotix.General.Core.PoolManager;
using Brivotix.VTSuite.Core;
using Xunit;

namespace Brivotix.Tests
{
    // The service with network sign-in and directory groups on, against the stand-in directory:
    // server LOCAL with the domains BRIVOTIX (its users) and OTHER (a part of it without users).
    public class NetworkServerFixture : VTSuiteServerFixture
    {
        /// <summary>
        /// Each Replace needs its exact text in the settings: both switches go from 0 to 1, and a
        /// second domain entry is inserted before the closing Domains tag. If a text is not found,
        /// string.Replace leaves that setting as it was.
        /// </summary>
        public NetworkServerFixture() : base(settings => settings
            .Replace("<PlaceToAuthenticate>0<", "<PlaceToAuthenticate>1<")
            .Replace("<GroupsLDAP>0<", "<GroupsLDAP>1<")
            .Replace("</Domain>\n      </Domains>", "</Domain>\n        <Domain><Name>OTHER</Name><Path>LDAP://127.0.0.1:3890/ou=Groups,dc=brivotix,dc=local</Path></Domain>\n      </Domains>"))
        {
        }
    }

    public class NetworkUserTests : IClassFixture<NetworkServerFixture>
    {
        private readonly Printer printer;
        private readonly PoolManager pool = Vts.Pool();

        public NetworkUserTests(NetworkServerFixture fixture)
        {
            printer = new Printer(fixture.Port);
            // Each user is created only when loading it by name fails, so repeated runs don't add
            // duplicates; each gets a card id of "card-" plus its name.
            foreach (string name in new[] { "BRIVOTIX\\jdoe", "BRIVOTIX\\asmith", "OTHER\\jdoe" })
            {
                User user = new User(-1, pool, Vts.Logger)
                {
                    UserName = name, GroupId = 2, UserType = UserType.NETWORK_USER, FlagNeedPassword = true, CanPrint = true,
                    CardID = "card-" + name, FlagCardID = true
                };
                if (!new User(name, "", pool, Vts.Logger).Load())
                    user.Create();
            }
            // The Printing group is inserted only when no row has that description; Scalar is used
            // here just to run the insert.
            if (Vts.Scalar("SELECT COUNT(*) FROM `Group` WHERE Description = 'Printing'").ToString() == "0")
                Vts.Scalar("INSERT INTO `Group` (Description, FlagQuotaCopy, FlagQuotaFax, FlagIlimitedCopy, FlagNeedPassword) VALUES ('Printing', 1, 1, 1, 1)");
        }

        private Dictionary<string, string> Validate(string domains, string user, string password)
        {
            // An empty password is sent as an empty string, not Base64-encoded, and the service
            // answers it with WRONG_PASSWORD, the same as a wrong password.
            return printer.Send("Command", "VALIDATE", "Domains", domains, "UserName", user, "Password", password == "" ? "" : Printer.B64(password));
        }

        [Fact]
        public void ANetworkUserSignsInWithTheDirectoryPasswordOnly()
        {
            Dictionary<string, string> valid = Validate("LOCAL\\BRIVOTIX", "asmith", "asmith123");
            Assert.Equal("00", valid["Result"]);
            Assert.Equal("2", valid["UserType"]);
            Assert.Equal(User.WRONG_PASSWORD, Validate("LOCAL\\BRIVOTIX", "asmith", "wrong")["Result"]);
            Assert.Equal(User.WRONG_PASSWORD, Validate("LOCAL\\BRIVOTIX", "asmith", "")["Result"]);
            Assert.Equal(User.NOT_FOUND, Validate("LOCAL\\BRIVOTIX", "nobody", "x")["Result"]);
        }

        [Fact]
        public void TheDirectoryGroupGivesTheRightsOnValidateAndCardPreValidate()
        {
            Dictionary<string, string> valid = Validate("LOCAL\\BRIVOTIX", "jdoe", "jdoe123");
            Assert.Equal("00", valid["Result"]);
            // Permision and IlimitedCopy come from the directory group, so the same values come
            // back when the card id alone signs the user in.
            Assert.Equal("1,0,0,1,0,0", valid["Permision"]);
            Assert.Equal("1", valid["IlimitedCopy"]);

            Dictionary<string, string> byCard = printer.Send("Command", "PRE_VALIDATE", "UserName", "card-BRIVOTIX\\jdoe", "FlagCardID", "1");
            Assert.Equal("00", byCard["Result"]);
            Assert.Equal("1,0,0,1,0,0", byCard["Permision"]);
        }

        [Fact]
        public void OnlyTheDomainThePrinterNamesIsTried()
        {
            // OTHER\jdoe is a user of the database, but the domain OTHER holds no jdoe.
            Assert.Equal(User.WRONG_PASSWORD, Validate("LOCAL\\OTHER", "jdoe", "jdoe123")["Result"]);
            // The same user and password pass in the first domain, so the refusal above comes from
            // the domain named, not from the password.
            Assert.Equal("00", Validate("LOCAL\\BRIVOTIX", "jdoe", "jdoe123")["Result"]);
        }
    }
}
