#pragma warning disable 1591

namespace cylavio {
    
    
    /// <summary>
    /// G101Win
    /// </summary>
    public partial class G101Win : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 18 "..\..\..\g101win.xaml"
        internal System.Windows.Controls.ScrollViewer sv1;
        
        #line default
        #line hidden
        
        
        #line 19 "..\..\..\g101win.xaml"
        internal System.Windows.Controls.Grid grid1;
        
        #line default
        #line hidden
        
        
        #line 30 "..\..\..\g101win.xaml"
        internal System.Windows.Controls.ComboBox ccmp_concod;
        
        #line default
        #line hidden
        
        
        #line 55 "..\..\..\g101win.xaml"
        internal System.Windows.Controls.Button G101Qry;
        
        #line default
        #line hidden
        
        
        #line 56 "..\..\..\g101win.xaml"
        internal System.Windows.Controls.Button G101Cancel;
        
        #line default
        #line hidden
        
        
        #line 72 "..\..\..\g101win.xaml"
        internal System.Windows.Controls.DataGrid resultList;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/goldtrade;component/g101win.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\g101win.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.sv1 = ((System.Windows.Controls.ScrollViewer)(target));
            return;
            case 2:
            this.grid1 = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            this.ccmp_concod = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 4:
            this.G101Qry = ((System.Windows.Controls.Button)(target));
            
            #line 55 "..\..\..\g101win.xaml"
            this.G101Qry.Click += new System.Windows.RoutedEventHandler(this.G101Qry_Click);
            
            #line default
            #line hidden
            return;
            case 5:
            this.G101Cancel = ((System.Windows.Controls.Button)(target));
            
            #line 56 "..\..\..\g101win.xaml"
            this.G101Cancel.Click += new System.Windows.RoutedEventHandler(this.G101Cancel_Click);
            
            #line default
            #line hidden
            return;
            case 6:
            this.resultList = ((System.Windows.Controls.DataGrid)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
