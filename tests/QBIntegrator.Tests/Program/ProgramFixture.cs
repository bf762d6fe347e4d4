using System;
using System.IO;
using System.Windows.Forms;
using Ninject;
using SelteTia;
using ValravikService;
using Xunit;

namespace QBIntegrator.Tests.Program
{
    /// <summary>
    /// The program's kernel as Program.Main builds it, the web-service stand-in on the port of the
    /// test App.config's SignInProxy, and a settings folder of its own.
    /// </summary>
    public sealed class ProgramFixture : IDisposable
    {
        private readonly string _configHome = Path.Combine(Path.GetTempPath(), "qbi-program-" + Guid.NewGuid().ToString("N"));
        private readonly string _oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public ValravikServer Server { get; } = new ValravikServer();
        public IKernel Kernel { get; }

        public ProgramFixture()
        {
            // The settings file lives under the application-data folder, which follows these.
            Directory.CreateDirectory(_configHome);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _configHome);
            Environment.SetEnvironmentVariable("APPDATA", _configHome);
            // Awaited calls then go on without a message loop.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            Server.Start(new Uri(Common.SignInProxy).Port);
            Kernel = new StandardKernel(new NinjectBindings());
            ClearClientKey();
        }

        /// <summary>
        /// Settings as saved, read back from the file.
        /// </summary>
        public static MdlSettings SavedSettings() => AppSettings<MdlSettings>.Load(AppSettings<MdlSettings>.GetFileName());

        public static void ClearClientKey() => Application.UserAppDataRegistry.DeleteValue("ClientKey", false);

        public static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        public void Dispose()
        {
            ClearClientKey();
            Server.Stop();
            Kernel.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfigHome);
            Directory.Delete(_configHome, true);
        }
    }

    /// <summary>
    /// Windows Forms and the shared settings: these tests run alone, one after another.
    /// </summary>
    [CollectionDefinition("Program", DisableParallelization = true)]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }
}
