/*
 * Public fields and one property holding a user's choices for window state, zoom, print copy
 * count, editor mode and encoding.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Text;
using ExPrD.Constant;
using ExPrD.Properties;
using ExPrD.Parsing;
using ExPrD.GObjects;
using ExPrD.Export;

using Newtonsoft.Json.Linq;


namespace ExPrD
{
    public class UserCustomSettings
    {        
        public FormWindowState DefaultWindowState;
        public Boolean NoWindow = false;
        public Boolean NoWait = false;
        public ZoomActionOption ZoomAction;
        private double _zoom = 1.0;

        /// <summary>
        /// Setting Zoom also switches ZoomAction to Manually; reading it returns the last value
        /// set, which is 1.0 until then.
        /// </summary>
        public double Zoom
        {
            get { return _zoom; }
            set { _zoom = value; ZoomAction = ZoomActionOption.Manually; }
        }

        public short PrintCopiesCount = 1;
        public ExPrint.ComponentMode EditorMode = ExPrint.ComponentMode.NotSet;
        public String Encoding = String.Empty;
    }
}
