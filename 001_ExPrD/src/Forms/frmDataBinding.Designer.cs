namespace ExPrD.Forms
{
    partial class frmDataBinding : global::System.Windows.Forms.Form
    {
        private global::System.ComponentModel.IContainer components = null;

        private global::System.Windows.Forms.TextBox templateTbx;

        private global::System.Windows.Forms.TextBox dataXmlTbx;

        private global::System.Windows.Forms.TextBox outputTbx;

        private global::System.Windows.Forms.Button templateBtn;

        private global::System.Windows.Forms.Button dataXmlBtn;

        private global::System.Windows.Forms.Button outputBtn;

        private global::System.Windows.Forms.CheckBox deleteFileCbx;

        private global::System.Windows.Forms.CheckBox outputCbx;

        private global::System.Windows.Forms.Button okBtn;

        private global::System.Windows.Forms.Button cancelBtn;

        private global::System.Windows.Forms.Label templateLbl;

        private global::System.Windows.Forms.Label datxmlLbl;

        private global::System.Windows.Forms.Label outputxmlLbl;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
