#pragma warning disable 1591

namespace cylavio {
    
    
    /// <summary>
    /// G405Win
    /// </summary>
    public partial class G405Win : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 17 "..\..\..\g405win.xaml"
        internal System.Windows.Controls.Grid grid1;
        
        #line default
        #line hidden
        
        
        #line 27 "..\..\..\g405win.xaml"
        internal System.Windows.Controls.ComboBox prod_Id;
        
        #line default
        #line hidden
        
        
        #line 36 "..\..\..\g405win.xaml"
        internal System.Windows.Controls.Button query;
        
        #line default
        #line hidden
        
        
        #line 37 "..\..\..\g405win.xaml"
        internal System.Windows.Controls.Button cancel;
        
        #line default
        #line hidden
        
        
        #line 51 "..\..\..\g405win.xaml"
        internal System.Windows.Controls.DataGrid resultList;
        
        #line default
        #line hidden
        
        
        #line 89 "..\..\..\g405win.xaml"
        internal System.Windows.Controls.ComboBox tradeUserCode;
        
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
            System.Uri resourceLocater = new System.Uri("/goldtrade;component/g405win.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\g405win.xaml"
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
            this.Loaded += new System.Windows.RoutedEventHandler(this.UserControl_Loaded);
            
            #line default
            #line hidden
            return;
            case 2:
            this.grid1 = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            this.prod_Id = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 4:
            this.query = ((System.Windows.Controls.Button)(target));
            
            #line 36 "..\..\..\g405win.xaml"
            this.query.Click += new System.Windows.RoutedEventHandler(this.query_Click);
            
            #line default
            #line hidden
            return;
            case 5:
            this.cancel = ((System.Windows.Controls.Button)(target));
            
            #line 37 "..\..\..\g405win.xaml"
            this.cancel.Click += new System.Windows.RoutedEventHandler(this.cancel_Click);
            
            #line default
            #line hidden
            return;
            case 6:
            this.resultList = ((System.Windows.Controls.DataGrid)(target));
            return;
            case 7:
            this.tradeUserCode = ((System.Windows.Controls.ComboBox)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
