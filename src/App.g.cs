#pragma warning disable 1591

namespace RESIZER {
    
    
    /// <summary>
    /// App
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class App : System.Windows.Application {
        public static int RetCode = 0;
        
        private void Application_Exit(object sender, System.Windows.ExitEventArgs e)
        {
            e.ApplicationExitCode = App.RetCode;
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            this.Exit += new System.Windows.ExitEventHandler(this.Application_Exit);
            
            this.StartupUri = new System.Uri("Main.xaml", System.UriKind.Relative);
        }
        
        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.STAThreadAttribute()]
        public static void Main() {
            RESIZER.App app = new RESIZER.App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
