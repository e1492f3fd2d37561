using System.Linq;
using ConsoleHost;
using SelfCareApi;
using Xamarin.Essentials;
using Xunit;

namespace GARVEDOR.Tests
{
    public class StartTests : AppTests
    {
        [Fact]
        public void StartOpensRegisterPageUntilAnAgreementIsStored()
        {
            Assert.StartsWith("== RegisterPage", Phone.Screen());

            // Storing these keys and starting a new App stands in for a second launch after
            // registration, without going through the login screens.
            Preferences.Set("app_AgreementNo", "7654321");
            Preferences.Set("app_CustomerName", "Maya Perera");
            Phone.Open();

            string screen = Phone.Screen();
            Assert.StartsWith("== HomePage", screen);
            Assert.Contains("Maya Perera\n7654321\n", screen);
        }
    }

    public class RegisterTests : AppTests
    {
        [Fact]
        public void RegisterOpensHomePageNowAndAtTheNextStart()
        {
            // Login alone stops on RegisterSuccessPage; HomePage appears only after Continue.
            string screen = Run("type Agreement No=1234567", "type Mobile No=0771234567", "tap Login");
            Assert.StartsWith("== RegisterSuccessPage", screen);

            screen = Run("tap Continue");
            Assert.StartsWith("== HomePage", screen);
            Assert.Contains("Ravi Fernando\n1234567\n", screen);

            // A new App start still showing HomePage proves that the agreement was written to the
            // preferences file, not just held in memory.
            Phone.Open();
            Assert.Contains("== HomePage", Phone.Screen());
            Assert.Equal("1001", Preferences.Get("app_AgreementID", "0"));
        }

        [Fact]
        public void WrongMobileNumberOpensRegisterErrorPageAndBackReturns()
        {
            string screen = Run("type Agreement No=1234567", "type Mobile No=0719876543", "tap Login");
            Assert.StartsWith("== RegisterErrorPage", screen);
            Assert.StartsWith("== RegisterPage", Run("tap Back"));
            Assert.Equal("0", Preferences.Get("app_AgreementNo", "0"));
        }

        /// <summary>
        /// Empty fields and numbers one digit short (6 for the agreement, 9 for the mobile) are
        /// rejected before any call. The alert is printed ahead of the screen, which stays on
        /// RegisterPage.
        /// </summary>
        [Theory]
        [InlineData("", "0771234567", "Please enter your Agreement Number")]
        [InlineData("1234567", "", "Please enter your Mobile Number")]
        [InlineData("123456", "0771234567", "Please enter valid Agreement Number")]
        [InlineData("1234567", "077123456", "Please enter valid Mobile Number")]
        public void FieldChecksAnswerWithTheirAlerts(string agreementNo, string mobileNo, string alert)
        {
            string screen = Run("type Agreement No=" + agreementNo, "type Mobile No=" + mobileNo, "tap Login");
            Assert.Contains("ALERT Northwind Media TV: " + alert + "\n== RegisterPage", screen);
        }

        [Fact]
        public void NoReachableServerGivesAnAlert()
        {
            // Binding to port 0 takes a free port, and stopping the listener leaves it closed, so
            // the connection is refused and the client's exception alert shows.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int closedPort = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string api = Constants.BaseURI;
            Constants.BaseURI = $"http://127.0.0.1:{closedPort}/api/";
            try
            {
                string screen = Run("type Agreement No=1234567", "type Mobile No=0771234567", "tap Login");
                Assert.Contains("ALERT Northwind Media TV: Exception : Please contact Service Provider\n== RegisterPage", screen);
            }
            finally
            {
                // Constants.BaseURI is static and shared by every test, so it is put back even
                // when the assertion fails.
                Constants.BaseURI = api;
            }
        }
    }

    public class PaymentTests : AppTests
    {
        [Fact]
        public void CheckCurrentDueShowsBillsLessPayments()
        {
            Register("1234567", "0771234567");
            string screen = Run("tap iconCard", "tap Check Current Due");
            // The due is the sum of the subscriber's bills less the sum of the payments, and the
            // last payment is the latest by date.
            Assert.Contains("Last payment 1000.00 on 2026-11-20\nTotal amount payable\n2250.00\n", screen);
        }

        [Fact]
        public void PayOnlineOpensThePaymentAddressOnceTheDueIsChecked()
        {
            Register("7654321", "0719876543");
            string screen = Run("tap iconCard", "tap Pay Online");
            Assert.Contains("ALERT Northwind Media TV: Please check your due before pay online", screen);

            screen = Run("tap Check Current Due", "tap Pay Online");
            Assert.StartsWith("== PaymentWebPage", screen);
            // The space in the name is escaped as %20, and the AgreementID is passed as
            // SubscriberID.
            Assert.Contains("web https://selfcare.example/Payment.aspx?SubscriberName=Maya%20Perera&SubscriberDue=2200.00&SubscriberID=1002&AgreementNo=7654321", screen);
        }

        [Fact]
        public void TestPagePayGoOpensTheGatewayOverHttps()
        {
            Phone.Open("TestPage");
            Assert.Contains("BROWSER https://paygo.lk\n", Run("tap paygo"));
        }
    }

    public class ServiceTicketTests : AppTests
    {
        [Fact]
        public void SendRequestRecordsTheTicketAndContinueReturnsHome()
        {
            Register("7654321", "0719876543");
            string screen = Run("tap iconService", "pick Service Type=Relocation", "tap Send Request");
            Assert.Contains("== ServiceTicketSuccessPage\nNorthwind Media Services Company\nService Request Sent\n", screen);
            // Program.Tickets is static and keeps tickets from earlier tests, so only the last one
            // is checked.
            Assert.Equal(new Ticket(1002, 5002, 7002, 3), Program.Tickets.Last());
            Assert.StartsWith("== HomePage", Run("tap Continue"));
        }

        [Fact]
        public void SendRequestWithNoTypePickedGivesAnAlert()
        {
            Register("7654321", "0719876543");
            // Counting first and comparing afterwards shows that no ticket was posted, whatever
            // earlier tests recorded.
            int tickets = Program.Tickets.Count;
            string screen = Run("tap iconService", "tap Send Request");
            Assert.Contains("ALERT Northwind Media TV: Please select the Service Type\n== ServiceTicketPage", screen);
            Assert.Equal(tickets, Program.Tickets.Count);
        }
    }

    public class ContractTests : AppTests
    {
        [Fact]
        public void ContractPageListsTheSubscribersContracts()
        {
            Register("1234567", "0771234567");
            string screen = Run("tap iconContract");
            Assert.StartsWith("== ContractPage", screen);
            // Each ListView row is printed as its cell's labels joined by " | ".
            Assert.Contains("- STB-100234 | Active\n- STB-100871 | Suspended\n", screen);
        }

        [Fact]
        public void HomePageOpensPaymentOptionPage()
        {
            Register("1234567", "0771234567");
            string screen = Run("tap iconPaymentOption");
            // The page title follows the class name on the screen's first line.
            Assert.StartsWith("== PaymentOptionPage Selfcare : Payment Methods\nNorthwind Media Services Company\n", screen);
        }
    }
}
