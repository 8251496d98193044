/*
 * Accepts TCP connections by overriding MyTask's Initial and Loop hooks. StartServer raises its
 * start notification and calls Start. Initial creates and starts a TcpListener on the stored
 * address and port. Loop polls for pending connections and passes each accepted TcpClient to
 * OnClientAccepted. StopServer stops the listener under the same lock Initial uses, then calls
 * Stop and raises its stopped notification. Every notification is a plain delegate field behind a
 * property and is invoked only when set, except OnClientAccepted, which Loop calls without a null
 * check.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

//===================================================================

public class MyServer : MyTask
{
    //---------------------------------------------------
    //  typy publiczne
    //---------------------------------------------------

    public delegate void ClientAcceptedNotification(MyServer s, TcpClient client);

    public delegate void ServerNotification(MyServer s);

    //---------------------------------------------------
    //  zmiennie prywatne
    //---------------------------------------------------

	ServerNotification f_OnThreadStart;
	ServerNotification f_OnThreadStopping;
    ServerNotification f_OnThreadStop;

    ServerNotification f_OnServerStartRequest;
    ServerNotification f_OnServerStopRequest;
    ServerNotification f_OnServerStopped;

	ClientAcceptedNotification f_OnClientAccepted;

    //---------------------------------------------------
    //  zmiennie protected
    //---------------------------------------------------

	protected IPAddress ipAddress;
	protected Int32 port;
    protected TcpListener tcpListener;

    //---------------------------------------------------
    //  metody protected
    //---------------------------------------------------

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    protected override bool Initial(object param)
    {
        // OnThreadStart runs before the listener exists.
        Boolean res = true;

        if (this.f_OnThreadStart != null) this.f_OnThreadStart(this);

        // The listener is created and started while holding the lock on this. StopServer takes the
        // same lock, so it never stops the listener in the middle of that step.
        Monitor.Enter(this);
        try
        {
            tcpListener = new TcpListener(this.ipAddress, this.port);
            tcpListener.Start();
        }
        catch(System.Exception)
        {
            // Any failure, such as a SocketException when the port is already taken, makes Initial
            // return false.
            res = false;
        }
        Monitor.Exit(this);

        return res;
    }

    // Hands each waiting connection to OnClientAccepted; ends when the listener is stopped.
    protected override bool Loop(object param)
    {
        try
        {
            // Pending is polled instead of blocking in AcceptTcpClient, with a 1 ms sleep when
            // nothing waits. Once the listener is stopped, Pending throws
            // InvalidOperationException. That exception, or any other one, including one from the
            // callback, makes Loop return false.
            if (tcpListener.Pending())
                this.f_OnClientAccepted(this, tcpListener.AcceptTcpClient());
            else
                Thread.Sleep(1);
            return true;
        }
        catch (System.Exception)
        {
            return false;
        }
    }

    //---------------------------------------------------
    //  konstruktory i destruktory
    //---------------------------------------------------

    public MyServer( IPAddress anIp, Int32 aPort )
	{
        // Only stores the address and port; no socket is opened until Initial runs.
        Boolean ok = false;
        try
        {
            this.ipAddress = anIp;
            this.port = aPort;

            ok = true;
        }
        finally
        {
            if( !ok )
            {
                base.Dispose( true );
            }
        }

        return;
	}

    //---------------------------------------------------
    //  metody publiczne
    //---------------------------------------------------

    public void StartServer()
    {
        // The start-request notification runs before Start is called.
        if (this.f_OnServerStartRequest != null) this.f_OnServerStartRequest(this);

        this.Start(null);
    }

    public void StopServer()
    {
        if (this.f_OnServerStopRequest != null) this.f_OnServerStopRequest(this);
        // Stopping the listener before calling Stop makes a running Loop's next Pending call
        // throw. If Initial has not yet created a listener, nothing is stopped here.
        Monitor.Enter(this);
        if( this.tcpListener != null )
        {
            this.tcpListener.Stop();
        }
        Monitor.Exit(this);

        this.Stop();

        // Raised only after Stop has returned.
        if (this.f_OnServerStopped != null) this.f_OnServerStopped(this);
    }

    //---------------------------------------------------
    //  properties
    //---------------------------------------------------

    public ServerNotification OnServerStartRequest
    {
        get
        {
            return this.f_OnServerStartRequest;
        }

        set
        {
            this.f_OnServerStartRequest = value;
        }
    }

    public ServerNotification OnServerStopRequest
    {
        get
        {
            return this.f_OnServerStopRequest;
        }

        set
        {
            this.f_OnServerStopRequest = value;
        }
    }

    public ServerNotification OnServerStopped
    {
        get
        {
            return this.f_OnServerStopped;
        }

        set
        {
            this.f_OnServerStopped = value;
        }
    }

    public ServerNotification OnThreadStart
    {
        get
        {
            return this.f_OnThreadStart;
        }

        set
        {
            this.f_OnThreadStart = value;
        }
    }

    public ServerNotification OnThreadStopping
    {
        get
        {
            return this.f_OnThreadStopping;
        }

        set
        {
            this.f_OnThreadStopping = value;
        }
    }

    public ServerNotification OnThreadStop
    {
        get
        {
            return this.f_OnThreadStop;
        }

        set
        {
            this.f_OnThreadStop = value;
        }
    }

    public ClientAcceptedNotification OnClientAccepted
    {
        get
        {
            return this.f_OnClientAccepted;
        }

        set
        {
            this.f_OnClientAccepted = value;
        }
    }
};

//===================================================================
