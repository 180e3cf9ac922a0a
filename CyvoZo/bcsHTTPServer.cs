/*
 * Runs a small HTTP-style server over raw TCP sockets. startSever binds a listening socket and
 * starts a background accept thread. Each accepted connection gets a TReceiveThread with its own
 * background reader, which takes the body out of each incoming request and passes it, with the
 * client's remote port, to one callback shared by all connections. sendData sends a reply later by
 * finding the connection by that port and writing an HTTP 200 response. The accept loop and
 * sendData share a lock on the connection list, and setGetCleintStrSlot must be called before the
 * first request arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using CyvoZo;

namespace CyvoZo
{
    class bcsHTTPServer
    {
        /// <summary>
        /// Receives a request body and the remote port of the connection it came on; pass that port
        /// to sendData to answer.
        /// </summary>
        public delegate void getCleintStrSlot(String aStr, int aPort);  // 委托

        public bcsHTTPServer()
        {
        }
        public bcsHTTPServer(int aIPCom)
        {
            mIPort = aIPCom;
        }

        public bool startSever()
        {
            try
            {
                // A listener on IPAdress and the port is started and stopped at once as a check:
                // if it cannot listen there, the exception goes to the catch below and the method
                // returns false.
                TcpListener aListener = new TcpListener(mIPAdress, mIPort);
                aListener.Start();
                aListener.Stop();

                // 开启服务器套接字

                mSoket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // The serving socket itself binds to every local address, not to IPAdress.
                IPEndPoint aEndPoint = new IPEndPoint(IPAddress.Any, mIPort);
                mSoket.Bind(aEndPoint);
                mSoket.Listen(0);
                // 启动监听线程
                mAcceptThread = new Thread(doAcceptWork);
                mAcceptThread.IsBackground = true;

                //启动监听线程
                mAcceptThread.Start();

                // Reports the id of the thread calling startSever, not of the accept thread.
                bcs.appShowMessage("通信线程：" + Thread.CurrentThread.ManagedThreadId.ToString());
                bcs.appShowMessage("服务器已经启动!");

                return true;
            }
            catch (Exception)
            {
                // Any exception in the try, from the check, Bind or Listen, ends here and is
                // reported with message type 1.
                bcs.appShowMessage("已经监听了!", 1);
                return false;
            }
        }

        /// <summary>
        /// Answers the first live connection whose remote port equals aPort. False means no such
        /// connection was found, or its socket was not connected at the time of writing. Holding
        /// the lock keeps the accept loop from changing the list during the search.
        /// </summary>
        public bool sendData(String aReplyStr, int aPort)
        {
            lock (mReceiveThreads)
            {
                for (int i = 0; i < mReceiveThreads.Count; i++)
                {
                    if (mReceiveThreads[i].isConnected() && mReceiveThreads[i].IPcom == aPort)
                    {
                        return mReceiveThreads[i].serverWriteHTTP(aReplyStr);
                    }
                }
            }
            return false;
        }

        public void setGetCleintStrSlot(getCleintStrSlot aGetCleintStrSlot)
        {
            // The callback is static, so one callback serves every connection of every
            // bcsHTTPServer instance; setting it again replaces it for all of them.
            TReceiveThread.getCleintStr = aGetCleintStrSlot;
        }

        #region 成员变量
        public IPAddress IPAdress
        {
            set { mIPAdress = value; }
            get { return mIPAdress; }
        }

        public int IPcom
        {
            set { mIPort = value; }
            get { return mIPort; }
        }

        public int MaxBufferSize
        {
            set { mMaxBufferSize = value; }
            get { return mMaxBufferSize; }
        }
        #endregion


        /// <summary>
        /// Runs forever on a background thread. Each connection gets its own receive thread and is
        /// added to the list that sendData searches, from which the closed ones are dropped.
        /// </summary>
        private void doAcceptWork()
        {

            while (true)
            {
                // 该函数是个阻塞函数,循环接收来自客户端的连接
                Socket aAcceptSoket = mSoket.Accept();
                bcs.appShowMessage("接收到新的客户端连接");
                TReceiveThread aReceiveThread = new TReceiveThread();
                // 设置接收数据的大小
                aReceiveThread.BufferSize = mMaxBufferSize;
                // The new client is in the list before sendData can look for it.
                lock (mReceiveThreads)
                {
                    // Closed connections are dropped only here, when a new client arrives.
                    mReceiveThreads.RemoveAll(x => !x.isConnected());
                    // 启动单独线程来接收数据
                    aReceiveThread.start(aAcceptSoket);
                    mReceiveThreads.Add(aReceiveThread);
                }
            }
        }

        private class TReceiveThread
        {
            public static getCleintStrSlot getCleintStr = null;

            /// <summary>
            /// mPort is read before the reader thread starts, so a message arriving at once is
            /// reported with the client's port.
            /// </summary>
            public void start(Socket aSocket)
            {
                mSocket = aSocket;
                IPEndPoint endPoint = (IPEndPoint)mSocket.RemoteEndPoint;
                mPort = endPoint.Port;
                mReceiveThread = new Thread(doReceiveWork);
                mReceiveThread.IsBackground = true;
                mReceiveThread.Start();
            }

            public bool isConnected()
            {
                // Socket.Connected reflects the last send or receive, so a peer that has gone away
                // can still read as connected until the next operation fails.
                return mSocket.Connected;
            }

            #region 变量
            public int IPcom
            {
                get { return mPort; }
                set { mPort = value; }
            }

            public int BufferSize
            {
                get { return mBufferSize; }
                set { mBufferSize = value; }
            }

            #endregion

            /// <summary>
            /// The reply is sent as UTF-8, as requests are read, and Content-Length counts its
            /// bytes.
            /// </summary>
            public bool serverWriteHTTP(String aReplyMsg)
            {
                String aStr2 = "";
                aStr2 = aStr2 + "HTTP/1.1 200 OK";
                aStr2 = aStr2 + "\r\n";
                aStr2 = aStr2 + "Content-Length: " + Encoding.UTF8.GetByteCount(aReplyMsg).ToString() + "\r\n";
                aStr2 = aStr2 + "\r\n";
                aStr2 = aStr2 + aReplyMsg;
                return serverWrite(aStr2);
            }
            // 接收数据
            private void doReceiveWork()
            {
                // Each Receive result is handled as one whole message; a request split across
                // reads, or two requests in one read, are not rejoined or separated. A return of 0
                // means the peer closed the connection, and the socket is closed on leaving.
                while (true)
                {
                    try
                    {
                        byte[] aBuffer = new byte[mBufferSize];
                        // 接受数据，如果没有收到数据，该线程将会被阻塞
                        SocketFlags sf = new SocketFlags();
                        int nRecvLen = mSocket.Receive(aBuffer, sf);
                        if (nRecvLen == 0)
                        {
                            break;
                        }

                        // 将字节转换成我们想要的数据
                        String aMsg = System.Text.Encoding.UTF8.GetString(aBuffer, 0, nRecvLen);
                        // 处理Http协议
                        string aCommandStr = "";
                        bool isHttpMsg = dealHttpStr(aMsg, ref aCommandStr);
                        if (!isHttpMsg)
                        {
                            bcs.appShowMessage("非http 通信" + aMsg, 1);
                            // Text without an HTTP line is only reported, and reading goes on.
                            continue;
                        }
                        if (aCommandStr.Length == 0)
                        {
                            // An empty body gives nothing to pass on; dealHttpStr may be expecting
                            // the body in the next read.
                            continue;
                        }

                        getCleintStr(aCommandStr, mPort);
                    }
                    catch (SocketException se)
                    {
                        // A socket error ends this connection's loop and falls through to closing
                        // the socket.
                        bcs.appShowMessage(se.Message);
                        bcs.appShowMessage("[监听异常，退出某一个客户端的连接]");
                        break;//客户端的socket连接断开时就会出现[监听异常，退出某一个客户端的连接]
                    }
                }
                mSocket.Close();
            }


            /// <summary>
            /// Returns true when aStr is taken as part of an HTTP request, and sets aMsg to the
            /// body to pass on. "HTTP" must appear after the first character, as in a request line
            /// such as "GET / HTTP/1.1". When a head arrives with no body, mIsHttpHead is set; the
            /// next read that has no "HTTP" is then taken whole as the body, and the flag is
            /// cleared. Any other text returns false.
            /// </summary>
            private bool dealHttpStr(String aStr, ref String aMsg)
            {
                if (aStr.IndexOf("HTTP", 0) > 0)
                {
                    String aCommandStr = getClientCommandStr(aStr);
                    if (aCommandStr.Length == 0)
                    {
                        mIsHttpHead = true;
                        aMsg = "";
                        return true;
                    }
                    else
                    {
                        aMsg = aCommandStr;
                        return true;
                    }

                }
                else if (mIsHttpHead)
                {
                    mIsHttpHead = false;
                    aMsg = aStr;
                    return true;

                }
                return false;
            }

            private String getClientCommandStr(String aMsg)
            {
                String aResultStr = "";
                // The first blank line ends the head, so the body starts 4 characters after it.
                // For "GET / HTTP/1.1\r\n\r\nabc" this gives "abc".
                int length = aMsg.IndexOf("\r\n\r\n");
                if (length != -1)
                {
                    aResultStr = aMsg.Substring(length + 4, aMsg.Length - length - 4);
                    return aResultStr;
                }
                else
                {
                    return aResultStr;
                }

            }
            // 客户端发送数据
            private bool serverWrite(String aStr)
            {
                // Returns false without sending when the socket no longer reads as connected.
                if (mSocket.Connected)
                {
                    Byte[] sendBytes = Encoding.UTF8.GetBytes(aStr);
                    mSocket.Send(sendBytes);
                    return true;
                }
                return false;
            }

            public TReceiveThread()
            {

            }

            #region 成员变量
            private Thread mReceiveThread;
            private Socket mSocket;
            private int mPort;
            private int mBufferSize = 8192;
            /// <summary>
            /// Per-connection flag that is true after a head with an empty body, until the next
            /// read that has no "HTTP".
            /// </summary>
            private bool mIsHttpHead;
            #endregion
        }
        #region 数据
        private Socket mSoket;
        private Thread mAcceptThread;
        private int mIPort = 6678;  // 缺省使用6678 端口
        /// <summary>
        /// Used only for the check listener in startSever.
        /// </summary>
        private IPAddress mIPAdress = new IPAddress(new byte[] { 127, 0, 0, 1 });
        private int mMaxBufferSize = 8192;
        /// <summary>
        /// Holds every accepted connection, live or closed, until the accept loop drops the closed
        /// ones; lock this list before reading or changing it.
        /// </summary>
        private List<TReceiveThread> mReceiveThreads = new List<TReceiveThread>();
        #endregion

    }

    
}
