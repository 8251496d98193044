/*
 * Collects SADP activation and network options in a user control and keeps them as a Base64 string
 * of XML-serialized SADPRoutineSettings. Every checkbox, text box and spin edit feeds
 * onAnyOptionChanged. It rebuilds that string when the password has at least 8 characters,
 * activation or network setup is chosen, and all three IP fields parse; otherwise it clears the
 * string to empty. The password box also decides which options are enabled, and
 * GetSADPRoutineSettingsString returns the latest string, so an empty result means the current
 * input is incomplete.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace QuadeDor
{
    /// <summary>
    /// Public fields carry the options through XmlSerializer; the Base64 wraps XML encoded with the
    /// system default encoding.
    /// </summary>
    [Serializable]
    public class SADPRoutineSettings
    {
        public string Password;
        public bool OverwritePassword;
        public bool Activate;
        public bool SetupNetwork;
        public bool DHCPEnabled;
        public string IpAddress;
        public ushort IpPort;
        public string SubnetMask;
        public string Gateway;
        public bool OverwriteNetSettings;

        internal string GetSerializedBase64String()
        {
            var serializer = new System.Xml.Serialization.XmlSerializer(
                typeof(SADPRoutineSettings));

            System.IO.StringWriter sw =
                new System.IO.StringWriter();

            serializer.Serialize(sw, this);

            return Convert.ToBase64String(
                System.Text.Encoding.Default.GetBytes(sw.ToString()));
        }

        /// <summary>
        /// Any failure, such as bad Base64 or XML that does not match the type, returns false with
        /// settings null.
        /// </summary>
        internal static bool TryParse(
            string base64Data, out SADPRoutineSettings settings)
        {
            try
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(
                    typeof(SADPRoutineSettings));

                System.IO.StringReader sr = new System.IO.StringReader(
                    System.Text.Encoding.Default.GetString(
                        Convert.FromBase64String(base64Data)));

                settings =
                    serializer.Deserialize(sr) as SADPRoutineSettings;

                return true;
            }
            catch
            {
                settings = null;

                return false;
            }
        }
    }

    public class SADPSettingsControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Not anchored, so it only checks that some dotted four-number run appears;
        /// IPAddress.TryParse does the rest.
        /// </summary>
        private static Regex _ipRegex = new Regex(@"(\d{1,3}\.){3}\d{1,3}");
        /// <summary>
        /// Empty until the inputs are valid, and reset to empty whenever they stop being valid.
        /// </summary>
        private string _sadpSettingsBase64;

        public SADPSettingsControl()
        {
            InitializeComponent();

            BackColor = SharpUtils.ColorScheme.Get().MainBackColor;
            ForeColor = SharpUtils.ColorScheme.Get().MainForeColor;

            _sadpSettingsBase64 = String.Empty;
        }

        internal string GetSADPRoutineSettingsString()
        { return _sadpSettingsBase64; }

        /// <summary>
        /// Fewer than 8 characters disables the option checkboxes and the network group; the group
        /// reopens only when network setup is also checked.
        /// </summary>
        private void onPasswordTextChanged(object sender, EventArgs e)
        {
            bool isPassordValid = passwordText.Text.Length >= 8;

            activationFlagCheck.Enabled = isPassordValid;
            setupNetworkFlagCheck.Enabled = isPassordValid;
            overwritePasswordCheck.Enabled = isPassordValid;
            networkGroup.Enabled = isPassordValid
                                   ? setupNetworkFlagCheck.Checked
                                   : false;

            onAnyOptionChanged(this, e);
        }

        private void onSetupNetworkFlagCheck(object sender, EventArgs e)
        {
            networkGroup.Enabled = setupNetworkFlagCheck.Checked;

            onAnyOptionChanged(sender, e);
        }

        private void onPassVisibleButton(object sender, EventArgs e)
        {
            passwordText.PasswordChar =
                (passwordText.PasswordChar == '*') ? '\0' : '*';
        }

        private static bool ipTextValid(TextBox ipTextBox)
        {
            IPAddress parsed;
            return _ipRegex.Match(ipTextBox.Text).Success &&
                   IPAddress.TryParse(ipTextBox.Text, out parsed);
        }

        private void onIpAddrEditChanged(object sender, EventArgs e)
        {
            TextBox source = sender as TextBox;

            // Invalid text is shown in cyan; the rebuild still runs, so the stored string goes
            // empty.
            source.BackColor =
                ipTextValid(source) ? Color.White : Color.Cyan;

            onAnyOptionChanged(sender, e);
        }

        private void onAnyOptionChanged(object sender, EventArgs e)
        {
            bool isPassordValid = passwordText.Text.Length >= 8;
            bool isActionSelected =
                activationFlagCheck.Checked || setupNetworkFlagCheck.Checked;

            // All three IP fields must be valid even when only activation is selected; the
            // filled-in defaults meet this until edited.
            bool isNetworkValid =
                ipTextValid(ipAddrEdit) &&
                ipTextValid(ipSubnetEdit) &&
                ipTextValid(ipGatewayEdit);

            if (isPassordValid && isActionSelected && isNetworkValid)
            {
                // portSpin is limited to 1..65535, so the ushort cast cannot overflow.
                _sadpSettingsBase64 =
                    new SADPRoutineSettings()
                    {
                        Password = passwordText.Text,
                        OverwritePassword = overwritePasswordCheck.Checked,
                        Activate = activationFlagCheck.Checked,
                        SetupNetwork = setupNetworkFlagCheck.Checked,
                        DHCPEnabled = dhcpEnabledCheck.Checked,
                        IpAddress = ipAddrEdit.Text,
                        IpPort = (ushort)portSpin.Value,
                        SubnetMask = ipSubnetEdit.Text,
                        Gateway = ipGatewayEdit.Text,
                        OverwriteNetSettings = overwriteIPCheck.Checked
                    }.GetSerializedBase64String();
            }
            else
            {
                _sadpSettingsBase64 = String.Empty;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the child controls and wires their events. The option checkboxes and
        /// network group start disabled and the IP boxes start with valid defaults, so typing a
        /// valid password unlocks the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.activationFlagCheck = new System.Windows.Forms.CheckBox();
            this.passwordText = new System.Windows.Forms.TextBox();
            this.passLabel = new System.Windows.Forms.Label();
            this.passVisibleButton = new System.Windows.Forms.ColorizedButton();
            this.overwritePasswordCheck = new System.Windows.Forms.CheckBox();
            this.setupNetworkFlagCheck = new System.Windows.Forms.CheckBox();
            this.networkGroup = new System.Windows.Forms.ColorizedGroupBox();
            this.dhcpEnabledCheck = new System.Windows.Forms.CheckBox();
            this.portSpin = new System.Windows.Forms.NumericUpDown();
            this.portLabel = new System.Windows.Forms.Label();
            this.ipGatewayEdit = new System.Windows.Forms.TextBox();
            this.ipGatewayLabel = new System.Windows.Forms.Label();
            this.ipSubnetEdit = new System.Windows.Forms.TextBox();
            this.ipSubnetLabel = new System.Windows.Forms.Label();
            this.overwriteIPCheck = new System.Windows.Forms.CheckBox();
            this.ipAddrEdit = new System.Windows.Forms.TextBox();
            this.ipAddrLabel = new System.Windows.Forms.Label();
            this.networkGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.portSpin)).BeginInit();
            this.SuspendLayout();
            // 
            // activationFlagCheck
            // 
            this.activationFlagCheck.AutoSize = true;
            this.activationFlagCheck.Enabled = false;
            this.activationFlagCheck.Location = new System.Drawing.Point(3, 53);
            this.activationFlagCheck.Name = "activationFlagCheck";
            this.activationFlagCheck.Size = new System.Drawing.Size(65, 17);
            this.activationFlagCheck.TabIndex = 3;
            this.activationFlagCheck.Text = global::QuadeDor.Properties.Resources.SADPUIActivate;
            this.activationFlagCheck.UseVisualStyleBackColor = true;
            this.activationFlagCheck.CheckedChanged += new System.EventHandler(this.onAnyOptionChanged);
            // 
            // passwordText
            // 
            this.passwordText.Location = new System.Drawing.Point(87, 4);
            this.passwordText.Name = "passwordText";
            this.passwordText.PasswordChar = '*';
            this.passwordText.Size = new System.Drawing.Size(180, 20);
            this.passwordText.TabIndex = 1;
            this.passwordText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.passwordText.TextChanged += new System.EventHandler(this.onPasswordTextChanged);
            // 
            // passLabel
            // 
            this.passLabel.Location = new System.Drawing.Point(9, 4);
            this.passLabel.Name = "passLabel";
            this.passLabel.Size = new System.Drawing.Size(72, 20);
            this.passLabel.TabIndex = 1;
            this.passLabel.Text = global::QuadeDor.Properties.Resources.SADPUIPassword;
            this.passLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // passVisibleButton
            // 
            this.passVisibleButton.Image = global::QuadeDor.Properties.Resources.Eye;
            this.passVisibleButton.Location = new System.Drawing.Point(273, 2);
            this.passVisibleButton.Name = "passVisibleButton";
            this.passVisibleButton.Size = new System.Drawing.Size(24, 24);
            this.passVisibleButton.TabIndex = 0;
            this.passVisibleButton.UseVisualStyleBackColor = true;
            this.passVisibleButton.Click += new System.EventHandler(this.onPassVisibleButton);
            // 
            // overwritePasswordCheck
            // 
            this.overwritePasswordCheck.AutoSize = true;
            this.overwritePasswordCheck.Enabled = false;
            this.overwritePasswordCheck.Location = new System.Drawing.Point(87, 29);
            this.overwritePasswordCheck.Name = "overwritePasswordCheck";
            this.overwritePasswordCheck.Size = new System.Drawing.Size(170, 17);
            this.overwritePasswordCheck.TabIndex = 2;
            this.overwritePasswordCheck.Text = global::QuadeDor.Properties.Resources.SADPUIPassOverwrite;
            this.overwritePasswordCheck.UseVisualStyleBackColor = true;
            this.overwritePasswordCheck.CheckedChanged += new System.EventHandler(this.onAnyOptionChanged);
            // 
            // setupNetworkFlagCheck
            // 
            this.setupNetworkFlagCheck.AutoSize = true;
            this.setupNetworkFlagCheck.Enabled = false;
            this.setupNetworkFlagCheck.Location = new System.Drawing.Point(3, 76);
            this.setupNetworkFlagCheck.Name = "setupNetworkFlagCheck";
            this.setupNetworkFlagCheck.Size = new System.Drawing.Size(150, 17);
            this.setupNetworkFlagCheck.TabIndex = 4;
            this.setupNetworkFlagCheck.Text = global::QuadeDor.Properties.Resources.SADPUISetupNetwork;
            this.setupNetworkFlagCheck.UseVisualStyleBackColor = true;
            this.setupNetworkFlagCheck.CheckedChanged += new System.EventHandler(this.onSetupNetworkFlagCheck);
            // 
            // networkGroup
            // 
            this.networkGroup.Controls.Add(this.dhcpEnabledCheck);
            this.networkGroup.Controls.Add(this.portSpin);
            this.networkGroup.Controls.Add(this.portLabel);
            this.networkGroup.Controls.Add(this.ipGatewayEdit);
            this.networkGroup.Controls.Add(this.ipGatewayLabel);
            this.networkGroup.Controls.Add(this.ipSubnetEdit);
            this.networkGroup.Controls.Add(this.ipSubnetLabel);
            this.networkGroup.Controls.Add(this.overwriteIPCheck);
            this.networkGroup.Controls.Add(this.ipAddrEdit);
            this.networkGroup.Controls.Add(this.ipAddrLabel);
            this.networkGroup.Enabled = false;
            this.networkGroup.Location = new System.Drawing.Point(3, 101);
            this.networkGroup.Name = "networkGroup";
            this.networkGroup.Size = new System.Drawing.Size(303, 168);
            this.networkGroup.TabIndex = 5;
            this.networkGroup.TabStop = false;
            this.networkGroup.Text = global::QuadeDor.Properties.Resources.SADPUISetupNetwork;
            // 
            // dhcpEnabledCheck
            // 
            this.dhcpEnabledCheck.Location = new System.Drawing.Point(6, 22);
            this.dhcpEnabledCheck.Name = "dhcpEnabledCheck";
            this.dhcpEnabledCheck.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.dhcpEnabledCheck.Size = new System.Drawing.Size(92, 17);
            this.dhcpEnabledCheck.TabIndex = 0;
            this.dhcpEnabledCheck.Text = global::QuadeDor.Properties.Resources.SADPUIDHCP;
            this.dhcpEnabledCheck.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.dhcpEnabledCheck.UseVisualStyleBackColor = true;
            this.dhcpEnabledCheck.CheckedChanged += new System.EventHandler(this.onAnyOptionChanged);
            // 
            // portSpin
            // 
            this.portSpin.Location = new System.Drawing.Point(84, 68);
            this.portSpin.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.portSpin.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.portSpin.Name = "portSpin";
            this.portSpin.Size = new System.Drawing.Size(99, 20);
            this.portSpin.TabIndex = 2;
            this.portSpin.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.portSpin.Value = new decimal(new int[] {
            8000,
            0,
            0,
            0});
            this.portSpin.ValueChanged += new System.EventHandler(this.onAnyOptionChanged);
            // 
            // portLabel
            // 
            this.portLabel.Location = new System.Drawing.Point(6, 66);
            this.portLabel.Name = "portLabel";
            this.portLabel.Size = new System.Drawing.Size(72, 20);
            this.portLabel.TabIndex = 0;
            this.portLabel.Text = global::QuadeDor.Properties.Resources.SADPUIPort;
            this.portLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ipGatewayEdit
            // 
            this.ipGatewayEdit.Location = new System.Drawing.Point(84, 120);
            this.ipGatewayEdit.MaxLength = 15;
            this.ipGatewayEdit.Name = "ipGatewayEdit";
            this.ipGatewayEdit.Size = new System.Drawing.Size(99, 20);
            this.ipGatewayEdit.TabIndex = 4;
            this.ipGatewayEdit.Text = "0.0.0.0";
            this.ipGatewayEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ipGatewayEdit.TextChanged += new System.EventHandler(this.onIpAddrEditChanged);
            // 
            // ipGatewayLabel
            // 
            this.ipGatewayLabel.Location = new System.Drawing.Point(6, 119);
            this.ipGatewayLabel.Name = "ipGatewayLabel";
            this.ipGatewayLabel.Size = new System.Drawing.Size(72, 20);
            this.ipGatewayLabel.TabIndex = 0;
            this.ipGatewayLabel.Text = global::QuadeDor.Properties.Resources.SADPUIGateway;
            this.ipGatewayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ipSubnetEdit
            // 
            this.ipSubnetEdit.Location = new System.Drawing.Point(84, 94);
            this.ipSubnetEdit.MaxLength = 15;
            this.ipSubnetEdit.Name = "ipSubnetEdit";
            this.ipSubnetEdit.Size = new System.Drawing.Size(99, 20);
            this.ipSubnetEdit.TabIndex = 3;
            this.ipSubnetEdit.Text = "255.255.255.0";
            this.ipSubnetEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ipSubnetEdit.TextChanged += new System.EventHandler(this.onIpAddrEditChanged);
            // 
            // ipSubnetLabel
            // 
            this.ipSubnetLabel.Location = new System.Drawing.Point(6, 93);
            this.ipSubnetLabel.Name = "ipSubnetLabel";
            this.ipSubnetLabel.Size = new System.Drawing.Size(72, 20);
            this.ipSubnetLabel.TabIndex = 0;
            this.ipSubnetLabel.Text = global::QuadeDor.Properties.Resources.SADPUISubnet;
            this.ipSubnetLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // overwriteIPCheck
            // 
            this.overwriteIPCheck.Location = new System.Drawing.Point(84, 146);
            this.overwriteIPCheck.Name = "overwriteIPCheck";
            this.overwriteIPCheck.Size = new System.Drawing.Size(209, 17);
            this.overwriteIPCheck.TabIndex = 5;
            this.overwriteIPCheck.Text = global::QuadeDor.Properties.Resources.SADPUINetworkOverwrite;
            this.overwriteIPCheck.UseVisualStyleBackColor = true;
            this.overwriteIPCheck.CheckedChanged += new System.EventHandler(this.onAnyOptionChanged);
            // 
            // ipAddrEdit
            // 
            this.ipAddrEdit.Location = new System.Drawing.Point(84, 42);
            this.ipAddrEdit.MaxLength = 15;
            this.ipAddrEdit.Name = "ipAddrEdit";
            this.ipAddrEdit.Size = new System.Drawing.Size(99, 20);
            this.ipAddrEdit.TabIndex = 1;
            this.ipAddrEdit.Text = "192.0.0.64";
            this.ipAddrEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ipAddrEdit.TextChanged += new System.EventHandler(this.onIpAddrEditChanged);
            // 
            // ipAddrLabel
            // 
            this.ipAddrLabel.Location = new System.Drawing.Point(6, 42);
            this.ipAddrLabel.Name = "ipAddrLabel";
            this.ipAddrLabel.Size = new System.Drawing.Size(72, 20);
            this.ipAddrLabel.TabIndex = 0;
            this.ipAddrLabel.Text = global::QuadeDor.Properties.Resources.SADPUIIPAddress;
            this.ipAddrLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SADPSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.overwritePasswordCheck);
            this.Controls.Add(this.setupNetworkFlagCheck);
            this.Controls.Add(this.passwordText);
            this.Controls.Add(this.passVisibleButton);
            this.Controls.Add(this.networkGroup);
            this.Controls.Add(this.passLabel);
            this.Controls.Add(this.activationFlagCheck);
            this.DoubleBuffered = true;
            this.Name = "SADPSettingsControl";
            this.Size = new System.Drawing.Size(309, 273);
            this.networkGroup.ResumeLayout(false);
            this.networkGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.portSpin)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private IContainer components;
        private System.Windows.Forms.CheckBox activationFlagCheck;
        private System.Windows.Forms.TextBox passwordText;
        private System.Windows.Forms.Label passLabel;
        private System.Windows.Forms.ColorizedButton passVisibleButton;
        private System.Windows.Forms.CheckBox overwritePasswordCheck;
        private System.Windows.Forms.CheckBox setupNetworkFlagCheck;
        private System.Windows.Forms.ColorizedGroupBox networkGroup;
        private System.Windows.Forms.CheckBox dhcpEnabledCheck;
        private System.Windows.Forms.NumericUpDown portSpin;
        private System.Windows.Forms.Label portLabel;
        private System.Windows.Forms.TextBox ipGatewayEdit;
        private System.Windows.Forms.Label ipGatewayLabel;
        private System.Windows.Forms.TextBox ipSubnetEdit;
        private System.Windows.Forms.Label ipSubnetLabel;
        private System.Windows.Forms.CheckBox overwriteIPCheck;
        private System.Windows.Forms.TextBox ipAddrEdit;
        private System.Windows.Forms.Label ipAddrLabel;
    }
}
