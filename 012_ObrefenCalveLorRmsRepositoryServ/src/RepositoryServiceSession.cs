/*
 * Keeps per-session state for the repository service: the list of connectors, the active one, the
 * current user, agent and cookie, and a chunk size limit. Marking the class Serializable means
 * every object reachable from it, including the connectors, must also be serializable.
 */
using System;
using System.Collections;

namespace Obrefen.CalveLor.Rms.RepositoryService
{
    [Serializable]
    public class RepositoryServiceSession
    {
        #region Private Data
        private ArrayList _connectorList;
        private Connector _activeConnector;
        private String _currentUser;
        private String _agent;
        private String _cookie;
        /// <summary>
        /// Starts at 4000000 until ChunkLimit is set.
        /// </summary>
        private long _chunkLimit = 4000000;
        #endregion

        #region Properties

        public ArrayList ConnectorList
        {
            get
            {
                // The list is created on first read, so callers never get null, and later reads
                // return the same instance; with no setter, it can't be replaced.
                if (_connectorList == null)
                {
                    _connectorList = new ArrayList();
                }
                return _connectorList;
            }
        }

        public Connector ActiveConnector
        {
            get { return _activeConnector; }
            set { _activeConnector = value; }
        }

        public long ChunkLimit
        {
            get { return _chunkLimit; }
            set { _chunkLimit = value; }
        }

        public String CurrentUser
        {
            get { return _currentUser; }
            set { _currentUser = value; }
        }

        public String Agent
        {
            get { return _agent; }
            set { _agent = value; }
        }

        public String Cookie
        {
            get { return _cookie; }
            set { _cookie = value; }
        }
        #endregion

    }
}
