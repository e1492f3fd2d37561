// Stand-in for the provider's SelfCare API server: ASP.NET Core on 127.0.0.1:7817 (or --urls),
// routes under /api/, every call a form-url-encoded POST, every reply JSON with ResponseCode
// ("0000" on success), ResponseMessage and ResponseData, computed from data.json beside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace SelfCareApi
{
    public record DatedAmount(string Date, decimal Amount);
    public record Contract(string SerialNo, string ContractStatus);
    public record Subscriber(int AgreementID, int ContractID, int AddressID, string AgreementNo, string MobileNo,
        string CustomerName, List<DatedAmount> Bills, List<DatedAmount> Payments, List<Contract> Contracts);
    public record TicketType(int ServiceTicketTypeID, string ServiceTicketName);
    public record Data(List<Subscriber> Subscribers, List<TicketType> TicketTypes);
    public record Ticket(int AgreementID, int ContractID, int AddressID, int ServiceTicketTypeID);

    public class Program
    {
        /// <summary>The service tickets received, in order.</summary>
        public static readonly List<Ticket> Tickets = new List<Ticket>();

        public static void Main(string[] args) => Build(args).Run();

        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Configuration["urls"] ??= "http://127.0.0.1:7817";
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            var app = builder.Build();
            var data = JsonSerializer.Deserialize<Data>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
            Subscriber ByAgreementID(IFormCollection form) =>
                data.Subscribers.FirstOrDefault(s => s.AgreementID.ToString() == form["AgreementID"]);

            Call(app, "SelfCareSubscriber", form =>
            {
                var s = data.Subscribers.FirstOrDefault(s => s.AgreementNo == form["AgreementNo"] && s.MobileNo == form["MobileNo"]);
                return s == null ? Refuse("No subscriber with that Agreement Number and Mobile Number")
                    : Reply(new { s.AgreementID, s.ContractID, s.AddressID, s.AgreementNo, s.CustomerName });
            });
            Call(app, "SelfCareSubscriberDue", form =>
            {
                var s = ByAgreementID(form);
                if (s == null) return Refuse("Unknown AgreementID");
                var last = s.Payments.OrderBy(p => p.Date).LastOrDefault();
                return Reply(new
                {
                    DueAmount = (s.Bills.Sum(b => b.Amount) - s.Payments.Sum(p => p.Amount)).ToString("0.00"),
                    LastPayDetail = last == null ? "No payment yet" : $"Last payment {last.Amount:0.00} on {last.Date}"
                });
            });
            Call(app, "SelfCareServiceTicketType", form => Reply(data.TicketTypes));
            Call(app, "SelfCareServiceTicket", form =>
            {
                var s = ByAgreementID(form);
                var type = data.TicketTypes.FirstOrDefault(t => t.ServiceTicketTypeID.ToString() == form["ServiceTicketTypeID"]);
                if (s == null || s.ContractID.ToString() != form["ContractID"] || s.AddressID.ToString() != form["AddressID"])
                    return Refuse("Unknown agreement");
                if (type == null) return Refuse("Unknown ServiceTicketTypeID");
                lock (Tickets)
                {
                    Tickets.Add(new Ticket(s.AgreementID, s.ContractID, s.AddressID, type.ServiceTicketTypeID));
                    Console.WriteLine($"TICKET {Tickets.Count}: AgreementID={s.AgreementID} ContractID={s.ContractID} AddressID={s.AddressID} " +
                        $"ServiceTicketTypeID={type.ServiceTicketTypeID} ({type.ServiceTicketName}) for {s.CustomerName}");
                }
                return Reply(null);
            });
            Call(app, "SelfCareSubscriberContract", form =>
            {
                var s = ByAgreementID(form);
                return s == null ? Refuse("Unknown AgreementID") : Reply(s.Contracts);
            });
            return app;
        }

        static void Call(WebApplication app, string name, Func<IFormCollection, object> answer) =>
            app.MapPost("/api/" + name, async (HttpRequest request) =>
                Results.Json(answer(request.HasFormContentType ? await request.ReadFormAsync() : FormCollection.Empty), new JsonSerializerOptions()));

        static object Reply(object data) => new { ResponseCode = "0000", ResponseMessage = "Success", ResponseData = data };

        static object Refuse(string message) => new { ResponseCode = "0001", ResponseMessage = message, ResponseData = (object)null };
    }
}
