using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ninject;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Interfaces.OrchestrationHelpers;
using QBIntegrator.Tests.Program;
using SelteTia;
using SelteTia.Needles;
using SelteTia.UserInterface;

namespace QBIntegrator.Tests.Window
{
    /// <summary>
    /// Signs in to a freshly loaded web-service stand-in and points the settings at the QuickBooks
    /// stand-in company, as the setup wizard would. Dialogs the window opens are answered by
    /// <see cref="Answer"/>.
    /// </summary>
    public abstract class WindowTestBase
    {
        protected const string Company = "Harbor Street Law";
        protected readonly ProgramFixture Fixture;

        protected WindowTestBase(ProgramFixture fixture)
        {
            Fixture = fixture;
            // Every test starts from data.json again.
            fixture.Server.Stop();
            fixture.Server.Start(fixture.Server.Port);
            AppSettings.GetSettings();
            Common.Settings.VALRAVIKCompanyId = "DEMOFIRM";
            using (var login = fixture.Kernel.Get<FrmLogin>())
                login.SignInAsync("jdoe", "Passw0rd!").GetAwaiter().GetResult();
            Common.Settings.QBSetupWizard = true;
            Common.Settings.QBCompanyName = Company;
            Common.Settings.QuickBooksFile = "/data/Harbor Street Law.qbw";
            AppSettings.SaveSettings();
        }

        protected T Get<T>() => Fixture.Kernel.Get<T>();

        /// <summary>Restarts the web-service stand-in on the data it serves now, with <paramref name="copies"/> more copies of a record.</summary>
        protected void ServeCopies(string records, int index, int copies, Action<Newtonsoft.Json.Linq.JToken> change = null)
        {
            var data = (Newtonsoft.Json.Linq.JObject)Fixture.Server.Data.DeepClone();
            var list = (Newtonsoft.Json.Linq.JArray)data[records];
            for (int i = 0; i < copies; i++)
            {
                var copy = list[index].DeepClone();
                copy["Id"] = Guid.NewGuid().ToString();
                change?.Invoke(copy);
                list.Add(copy);
            }
            var file = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(file, data.ToString());
            Fixture.Server.Stop();
            Fixture.Server.Start(Fixture.Server.Port, file);
            System.IO.File.Delete(file);
        }

        protected List<CheckViewModel> Checks(CheckFilter filter = null, string continuationToken = null) =>
            Get<ICheckOrchestrationHelper>().GetChecks(filter ?? new CheckFilter(), continuationToken).Results;

        protected List<DepositViewModel> Deposits(DepositFilter filter = null, string continuationToken = null) =>
            Get<IDepositOrchestrationHelper>().GetDeposits(filter ?? new DepositFilter(), continuationToken).Results;

        /// <summary>Links a name of the web service to an existing QuickBooks vendor or customer.</summary>
        protected void Link(string nameId, string listId, QBLinkType type) =>
            Get<INameHelper>().AddNameLink(new MdlPostNewNameLink
            {
                nameExternalLinks = new List<MdlNameExternalLink>
                {
                    new MdlNameExternalLink { NameId = nameId, ExternalObjectId = listId, LinkType = type, ExtProgramType = 1, ExtProgramId = Company, SyncOption = 1 }
                }
            });

        /// <summary>Links the payors, payees and parties of the requests to names that QuickBooks holds.</summary>
        protected void LinkRequestNames()
        {
            Link("aa000000-0000-4000-8000-000000000005", "20-1600000000", QBLinkType.QBVendor);
            Link("aa000000-0000-4000-8000-000000000002", "21-1600000000", QBLinkType.QBVendor);
            Link("aa000000-0000-4000-8000-000000000001", "30-1600000000", QBLinkType.QBCustomer);
            Link("aa000000-0000-4000-8000-000000000002", "32-1600000000", QBLinkType.QBCustomer);
        }

        /// <summary>Shows the window and runs its messages until its start-up load has filled the checks.</summary>
        protected static List<CheckViewModel> ShowLoaded(FrmPendingTransaction window)
        {
            window.Show();
            return Pump(() => Field<List<CheckViewModel>>(window, "listChecks"), l => l.Count > 0);
        }

        protected static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);

        protected static T Field<T>(object target, string field) =>
            (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

        /// <summary>Runs the window's messages until the value read passes (10 s at most).</summary>
        protected static T Pump<T>(Func<T> read, Func<T, bool> done)
        {
            var until = DateTime.Now.AddSeconds(10);
            T value;
            while (!done(value = read()) && DateTime.Now < until)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return value;
        }

        /// <summary>
        /// Answers the next modal dialogs in turn: each step gets the dialog once it is open.
        /// </summary>
        protected static void Answer(params Action<Form>[] steps)
        {
            var queue = new Queue<Action<Form>>(steps);
            var seen = new HashSet<Form>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !seen.Contains(f));
                if (dialog == null) return;
                seen.Add(dialog);
                queue.Dequeue()(dialog);
                if (queue.Count == 0) timer.Dispose();
            };
            timer.Start();
        }

        /// <summary>Clicks the dialog's button of that text (a message box's Yes or OK).</summary>
        protected static Action<Form> Click(string text) => f => f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
    }
}
