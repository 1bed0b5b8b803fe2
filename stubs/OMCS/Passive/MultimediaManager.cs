// Plain stand-in for OMCS's multimedia manager, the client of the remote-desktop service (OMCS and
// its server are not served). It keeps the users signed in through it in this process; a user is
// online while a manager initialized with that user is not disposed. No connection is opened, so
// the connection events are never raised.
using System;
using System.Collections.Generic;
using System.Net;
using ESBasic;

namespace OMCS.Passive
{
    public class MultimediaManager : IDisposable
    {
        private static readonly HashSet<string> OnlineUsers = new HashSet<string>();
        private string userID;

        public event CbGeneric<IPEndPoint> ConnectionInterrupted;

        public event CbGeneric<IPEndPoint> ConnectionRebuildSucceed;

        public void Initialize(string userID, string password, string serverIP, int serverPort)
        {
            lock (OnlineUsers)
            {
                this.userID = userID;
                OnlineUsers.Add(userID);
            }
        }

        public bool IsUserOnline(string userID)
        {
            lock (OnlineUsers)
            {
                return OnlineUsers.Contains(userID);
            }
        }

        public void Dispose()
        {
            lock (OnlineUsers)
            {
                if (userID != null)
                {
                    OnlineUsers.Remove(userID);
                    userID = null;
                }
            }
        }
    }
}
