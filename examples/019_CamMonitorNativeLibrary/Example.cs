// Example: a caller's form holding the camera-monitor control: it finds its native library through the host's
// install (the registry's InstallPath), connects to a video server and says what it got. Usage: Example IP LOGIN.
using System;
using System.Windows.Forms;
using CamMonitorNativeLibrary;

static class Example
{
    [STAThread]
    static void Main(string[] args)
    {
        try
        {
            var form = new Form { Text = "019 camera monitor" };
            var monitor = new CamMonitorControl { Dock = DockStyle.Fill };
            monitor.OnConnectStateChanged += (s, e) => Console.WriteLine("OnConnectStateChanged: " + e.state);
            form.Controls.Add(monitor);
            form.Show();
            monitor.Connect(args[0], args[1], "", "", 0);
            Application.DoEvents();
            Console.WriteLine("library version " + monitor.LoadedVersion + ", IsConnected " + monitor.IsConnected() + ", GetCurIp " + monitor.GetCurIp());
            form.Close();
        }
        catch (CamMonitorControl.CamMonitorLibNotFoundException e)
        {
            Console.WriteLine("CamMonitorLibNotFoundException: " + e.Message);
        }
    }
}
