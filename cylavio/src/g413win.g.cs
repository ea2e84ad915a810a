#pragma warning disable 1591

namespace cylavio {
    
    
    /// <summary>
    /// G413Win
    /// </summary>
    public partial class G413Win : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 18 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.ScrollViewer sv1;
        
        #line default
        #line hidden
        
        
        #line 19 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Grid grid1;
        
        #line default
        #line hidden
        
        
        #line 30 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Grid queryGrid;
        
        #line default
        #line hidden
        
        
        #line 48 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Button query;
        
        #line default
        #line hidden
        
        
        #line 49 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Button cancel;
        
        #line default
        #line hidden
        
        
        #line 60 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Grid gd;
        
        #line default
        #line hidden
        
        
        #line 84 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label memberID;
        
        #line default
        #line hidden
        
        
        #line 88 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label seatID;
        
        #line default
        #line hidden
        
        
        #line 90 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label traderID;
        
        #line default
        #line hidden
        
        
        #line 92 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label clientName;
        
        #line default
        #line hidden
        
        
        #line 94 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label clientAbbr;
        
        #line default
        #line hidden
        
        
        #line 96 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label clientEname;
        
        #line default
        #line hidden
        
        
        #line 98 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label clientEabbr;
        
        #line default
        #line hidden
        
        
        #line 100 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label accountType;
        
        #line default
        #line hidden
        
        
        #line 102 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label clientSort;
        
        #line default
        #line hidden
        
        
        #line 104 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label cityCode;
        
        #line default
        #line hidden
        
        
        #line 106 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label license;
        
        #line default
        #line hidden
        
        
        #line 108 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label corpCode;
        
        #line default
        #line hidden
        
        
        #line 110 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label taxRegister;
        
        #line default
        #line hidden
        
        
        #line 112 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label creditCode;
        
        #line default
        #line hidden
        
        
        #line 114 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label coType;
        
        #line default
        #line hidden
        
        
        #line 116 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label taxpayerAccountID;
        
        #line default
        #line hidden
        
        
        #line 118 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label invoiceReceiver;
        
        #line default
        #line hidden
        
        
        #line 120 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label invoiceReceiverPhone;
        
        #line default
        #line hidden
        
        
        #line 122 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label coPersonName;
        
        #line default
        #line hidden
        
        
        #line 124 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label coAddress;
        
        #line default
        #line hidden
        
        
        #line 126 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label coPostCode;
        
        #line default
        #line hidden
        
        
        #line 128 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label coPhone;
        
        #line default
        #line hidden
        
        
        #line 130 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label applyTime;
        
        #line default
        #line hidden
        
        
        #line 132 "..\..\..\g413win.xaml"
        internal System.Windows.Controls.Label custstate;
        
        #line default
        #line hidden
        
        
        #line 140 "..\..\..\g413win.xaml"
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
            System.Uri resourceLocater = new System.Uri("/goldtrade;component/g413win.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\g413win.xaml"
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
            this.sv1 = ((System.Windows.Controls.ScrollViewer)(target));
            return;
            case 3:
            this.grid1 = ((System.Windows.Controls.Grid)(target));
            return;
            case 4:
            this.queryGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 5:
            this.query = ((System.Windows.Controls.Button)(target));
            
            #line 48 "..\..\..\g413win.xaml"
            this.query.Click += new System.Windows.RoutedEventHandler(this.query_Click);
            
            #line default
            #line hidden
            return;
            case 6:
            this.cancel = ((System.Windows.Controls.Button)(target));
            
            #line 49 "..\..\..\g413win.xaml"
            this.cancel.Click += new System.Windows.RoutedEventHandler(this.cancel_Click);
            
            #line default
            #line hidden
            return;
            case 7:
            this.gd = ((System.Windows.Controls.Grid)(target));
            return;
            case 8:
            this.memberID = ((System.Windows.Controls.Label)(target));
            return;
            case 9:
            this.seatID = ((System.Windows.Controls.Label)(target));
            return;
            case 10:
            this.traderID = ((System.Windows.Controls.Label)(target));
            return;
            case 11:
            this.clientName = ((System.Windows.Controls.Label)(target));
            return;
            case 12:
            this.clientAbbr = ((System.Windows.Controls.Label)(target));
            return;
            case 13:
            this.clientEname = ((System.Windows.Controls.Label)(target));
            return;
            case 14:
            this.clientEabbr = ((System.Windows.Controls.Label)(target));
            return;
            case 15:
            this.accountType = ((System.Windows.Controls.Label)(target));
            return;
            case 16:
            this.clientSort = ((System.Windows.Controls.Label)(target));
            return;
            case 17:
            this.cityCode = ((System.Windows.Controls.Label)(target));
            return;
            case 18:
            this.license = ((System.Windows.Controls.Label)(target));
            return;
            case 19:
            this.corpCode = ((System.Windows.Controls.Label)(target));
            return;
            case 20:
            this.taxRegister = ((System.Windows.Controls.Label)(target));
            return;
            case 21:
            this.creditCode = ((System.Windows.Controls.Label)(target));
            return;
            case 22:
            this.coType = ((System.Windows.Controls.Label)(target));
            return;
            case 23:
            this.taxpayerAccountID = ((System.Windows.Controls.Label)(target));
            return;
            case 24:
            this.invoiceReceiver = ((System.Windows.Controls.Label)(target));
            return;
            case 25:
            this.invoiceReceiverPhone = ((System.Windows.Controls.Label)(target));
            return;
            case 26:
            this.coPersonName = ((System.Windows.Controls.Label)(target));
            return;
            case 27:
            this.coAddress = ((System.Windows.Controls.Label)(target));
            return;
            case 28:
            this.coPostCode = ((System.Windows.Controls.Label)(target));
            return;
            case 29:
            this.coPhone = ((System.Windows.Controls.Label)(target));
            return;
            case 30:
            this.applyTime = ((System.Windows.Controls.Label)(target));
            return;
            case 31:
            this.custstate = ((System.Windows.Controls.Label)(target));
            return;
            case 32:
            this.tradeUserCode = ((System.Windows.Controls.ComboBox)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
