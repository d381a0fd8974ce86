/*
 * Starts a single-instance Windows Forms app, turns command-line switches into static AutoLoader
 * settings, then runs the AutoLoader form. A named mutex gates startup, and an assembly-resolve
 * handler loads missing DLLs from resources embedded in this executable.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;

namespace Talrelor.DALLENOR
{
    static class Program
    {
        /// <summary>
        /// Accepted when given as the argument right after the s switch; otherwise it is passed to
        /// ServiceMessageBox, whose dialog result decides service mode.
        /// </summary>
        public const string SERVICE_MODE_PASSWORD = "1147";

        static private System.Threading.Mutex OneInstanceMutex;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] Args)
        {
            // Requesting initial ownership and then calling WaitOne(0) lets only the first process
            // continue; a second instance gets false and goes straight to Kill.
            OneInstanceMutex = new Mutex(true, "AutoLoaderMutex");
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            if (OneInstanceMutex.WaitOne(0,false))   // Returns immediately with whether the lock could be acquired
            {
                 // once application instance has entered the mutex, run the application
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                for (int i = 0; i < Args.Length; i++)
                {
                    // Switches ignore case and may use either prefix, even repeated, so "--S"
                    // trims to "s".
                    string Arg = Args[i].ToLower();
                    if (Arg.StartsWith("/") || Arg.StartsWith("-"))
                    {
                        Arg = Arg.TrimStart('/', '-');
                        // The o switch counts only once service mode is on, so it must come after
                        // s on the command line.
                        if (Arg == "s")
                        {
                            // The following argument keeps its case here, and it is not skipped;
                            // it has no prefix, so the next pass ignores it.
                            if (i + 1 < Args.Length && Args[i + 1] == SERVICE_MODE_PASSWORD)
                                AutoLoader.ServiceMode = true;
                            else
                            {
                                ServiceMessageBox Form = new ServiceMessageBox(SERVICE_MODE_PASSWORD);
                                AutoLoader.ServiceMode = Form.ShowDialog() == DialogResult.OK;
                            }
                        }
                        else if (Arg == "o" && AutoLoader.ServiceMode)
                            AutoLoader.OverrideValidation = true;
                        else if (Arg == "c")
                            AutoLoader.CopySFTtoDefaultDirectory = false;
                        else if (Arg == "d")
                            AutoLoader.DisableSFTConfigOverrides = true;
                    }
                }
                
                Application.Run(new AutoLoader());

                OneInstanceMutex.ReleaseMutex();
            }
            // Reached both after the form closes and when the mutex is refused, ending the process
            // outright.
            Process.GetCurrentProcess().Kill();
        }


        



        static private System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Attempts to load an assembly from an embedded resource.
            try
            {
                System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                System.Reflection.AssemblyName assemblyName = new System.Reflection.AssemblyName(args.Name);

                // The lookup uses only the simple name, so "Foo, Version=..." maps to
                // Talrelor.DALLENOR.EmbeddedAssemblies.Foo.dll.
                using (System.IO.Stream stream = executingAssembly.GetManifestResourceStream(string.Format("Talrelor.DALLENOR.EmbeddedAssemblies.{0}.dll", assemblyName.Name)))
                {
                    byte[] buffer = new byte[stream.Length];
                    stream.Read(buffer, 0, buffer.Length);
                    return System.Reflection.Assembly.Load(buffer);
                }
            }
            catch (Exception)
            {
            }
            // A missing resource gives a null stream whose Length throws; the catch turns that
            // into null, so resolution fails normally.
            return null;
        }
    }
}
