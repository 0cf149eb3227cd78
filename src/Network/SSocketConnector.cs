/*
 * Wraps a SuperSocket AsyncTcpSession as a TCP client. Connect resolves the address, builds the
 * session and hooks its Connected, Closed and DataReceived events, which are passed on as this
 * class's OnConnect, OnClose and OnMessage. _Session is the shared state: Disconnect sets it to
 * null, so later sends and repeated close handling do nothing.
 */
using SuperSocket.ClientEngine;
using System;
using System.Net;

namespace Network
{
    public class SSocketConnector
    {
        private AsyncTcpSession _Session;
        public event EventHandler<SuperSocketEventArg> OnConnect;
        public event EventHandler<SuperSocketEventArg> OnClose;
        public event EventHandler<MessageSSocketEventArg> OnMessage;

        public SSocketConnector()
        {
        }

        public void Connect(string ip, int port)
        {
            IPAddress address = null;

            // The literal "localhost" is resolved through Listener.GetLocalIP; any other string
            // must parse as an IP address, or Parse throws.
            if (ip == "localhost")
                address = Listener.GetLocalIP();
            else
                address = IPAddress.Parse(ip);

            IPEndPoint remoteEndPoint = new IPEndPoint(address, port);
            _Session = new AsyncTcpSession(remoteEndPoint);
            _Session.Connected += Session_Connected;
            _Session.Closed += Session_Closed;
            _Session.DataReceived += Session_DataReceived;
            _Session.Connect();
        }

        void Session_Connected(object sender, EventArgs e)
        {
            // OnConnect is raised only if the session reports itself connected.
            if (_Session.IsConnected == false)
                return;

            OnConnect(this, new SuperSocketEventArg());
        }

        void Session_Closed(object sender, EventArgs e)
        {
            Disconnect();
        }

        public void Disconnect()
        {
            // The null check makes a second Disconnect call do nothing, so OnClose is raised once
            // per session.
            if (_Session != null)
            {
                _Session.Close();
                _Session = null;

                OnClose(this, new SuperSocketEventArg());
            }
        }

        void Session_DataReceived(object sender, DataEventArgs e)
        {
            if (_Session.IsConnected)
            {
                try
                {
                    // Copies just the received segment (Offset to Offset+Length) into a new array
                    // for the handler. An exception from the copy or from any OnMessage handler
                    // drops the connection.
                    byte[] packetByte = e.Data.CloneRange(e.Offset, e.Length);

                    OnMessage(sender, new MessageSSocketEventArg(packetByte));
                }
                catch (Exception exc)
                {
                    Disconnect();
                }
            }
            else
            {
                Disconnect();
            }
        }

        public void Send(byte[] data)
        {
            // A local copy is taken so that Disconnect setting _Session to null between the check
            // and the call cannot cause a null dereference. Data is sent as is, with no length
            // header.
            AsyncTcpSession session = _Session;
            if (session == null || session.IsConnected == false)
                return;

            session.Send(data, 0, data.Length);
        }
    }
}
