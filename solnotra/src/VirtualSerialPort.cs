/*
 * Wraps the native sec.dll API to publish a virtual COM port that is served over a network
 * connection. The constructor fills a ConnectionData struct with default settings.
 * CreateServerPort first removes any connection with the same name, then creates a server
 * connection. It sends the connection name, COM name, network port and each stored setting as
 * tag/value pairs, then registers the connection with the service. Delete finds a connection by
 * name through ConnectionNameToID and removes it, and IsCreate follows the outcome of these calls.
 * StartService and StopService are static, connect to or disconnect from the native service, and
 * swallow exceptions.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace solnotra
{
    /// <summary>
    /// 虚拟串口类
    /// </summary>
    public class VirtualSerialPort
    {
        #region 变量
        /// <summary>
        /// Port gives both the COM number and the connection name; for example, 3 gives "COM3" and
        /// "SolnotraServerComPort3". serverIpPort is the incoming network port given to the
        /// connection.
        /// </summary>
        private int port = 3;
        /// <summary>
        /// Read only inside CreateServerPort, so a new value takes effect on the next creation.
        /// 5005 is used when the caller sets nothing.
        /// </summary>
        private int serverIpPort = 5005;
        /// <summary>
        /// CreateServerPort rebuilds name and portName from port on each create, and Delete
        /// rebuilds name the same way before searching.
        /// </summary>
        private String name = "";
        private String portName = "";
        //连接结构体
        private ConnectionData m_connectionData;

        /// <summary>
        /// Set true only after a full create that includes service registration, and false after a
        /// successful Delete. A failed Delete leaves it as it was.
        /// </summary>
        private bool isCreate;
        #endregion

        #region 端口参数设置
        /// <summary>
        /// Delete looks up the connection by a name built from this value. To remove an existing
        /// port, call Delete before changing Port; otherwise it searches for the new name.
        /// </summary>
        public int Port
        {
            set { port = value; }
            get { return port; }
        }
        /// <summary>
        /// Set this before CreateServerPort. A later change does not touch a connection that
        /// already exists.
        /// </summary>
        public int ServerIpPort
        {
            set { serverIpPort = value; }
            get { return serverIpPort; }
        }

        public bool IsCreate
        {
            get { return isCreate; }
        }
        #endregion
        public VirtualSerialPort()
        {

            // ConnectionData is a struct held in a field, so it is passed by ref to be filled in
            // place. Every default that CreateServerPort sends comes from InitConnectionStruct.
            InitConnectionStruct(ref m_connectionData);
        }

        #region  VSRSPro api

        /// <summary>
        /// Each entry point uses the Unicode character set. Parameters typed object are marshaled
        /// as VARIANTs by default, which lets tags be strings and values be strings or ints.
        /// Boolean results are marshaled as a Win32 BOOL.
        /// </summary>
        [DllImport("sec.dll", CharSet = CharSet.Unicode)]
        private static extern int sec_GetLastError();
        [DllImport("sec.dll", CharSet = CharSet.Unicode)]
        private static extern Boolean sec_ConnectService(ref Object host);
        [DllImport("sec.dll", CharSet = CharSet.Unicode)]
        private static extern Boolean sec_DisconnectService();
        [DllImport("sec.dll", CharSet = CharSet.Unicode)]
        private static extern Boolean sec_GetConnectionsList(ref object ids);
        [DllImport("sec.dll", CharSet = CharSet.Unicode)]
        private static extern Boolean sec_GetParam(int id, ref object tag, ref object val);
        [DllImport("sec.dll", CharSet = CharSet.Unicode)]
        private static extern Boolean sec_SetParam(int id, ref object tag, ref object val);
        /// <summary>
        /// CreateServerPort uses the id written back through ref id as the handle for all later
        /// calls on the new connection.
        /// </summary>
        [DllImport("sec.dll", CharSet = CharSet.Unicode)]
        private static extern Boolean sec_CreateConnection(VSP_TYPE connectionType, ref int id);
        [DllImport("sec.dll", CharSet = CharSet.Unicode)]
        private static extern Boolean sec_DeleteConnection(int id);
        [DllImport("sec.dll", CharSet = CharSet.Unicode)]
        public static extern Boolean sec_AddConnectionService(int id);
        #endregion
        #region
        /// <summary>
        /// 启动虚拟串口服务
        /// </summary>
        public static void StartService()
        {
            try
            {
                // The host is passed by ref as a boxed string.
                object host = ".";

                // The Boolean result is discarded, and exceptions such as a missing sec.dll are
                // swallowed, so a failure is not reported to the caller.
                sec_ConnectService(ref host);
            }
            catch
            {

            }
        }
        /// <summary>
        ///停止虚拟串口服务
        /// </summary>
        public static void StopService()
        {
            try
            {
                // As with StartService, the result and any exception are dropped.
                sec_DisconnectService();
            }
            catch
            {

            }
        }
        #endregion
       /// <summary>
        ///创建虚拟端口
       /// </summary>
       /// <returns></returns>
        public Boolean CreateServerPort()
        {
            int connectionId = -1;
            // Removes an older connection under the same name first, so repeated calls don't stack
            // duplicates. Its result is ignored; finding nothing to delete is not an error here.
            Delete();
            if (sec_CreateConnection(VSP_TYPE.CONNECTION_TYPE_SERVER, ref connectionId))
            {                
                // tag and val are reused for every parameter, and each assignment boxes a new
                // string or int. Every sec_SetParam result is ignored, so a rejected setting does
                // not stop creation.
                object tag = 0, val = 0;               
                name = "SolnotraServerComPort" + port; portName = "COM" + port;
               
                tag = "name"; val = name;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "port.name"; val = portName;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "port.type"; val = "Virtual";
                sec_SetParam(connectionId, ref tag, ref val);
                // serverIpPort is sent as a boxed int (5005 unless changed) for the incoming
                // network port.
                tag = "network.incomeport.port"; val = serverIpPort;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "protocol.type"; val = "RAW";
                sec_SetParam(connectionId, ref tag, ref val);
                // The remaining values are copied from m_connectionData. For example,
                // port.settings receives "9600,N,8,1" (9600 baud, no parity, 8 data bits, 1 stop
                // bit) unless the defaults are changed.
                tag = "port.sendmode.mode"; val = m_connectionData.i_port_sendmode_mode;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "port.sendmode.param"; val = m_connectionData.i_port_sendmode_param;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "port.settings"; val = m_connectionData.s_port_settings;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "protocol.access.read"; val = m_connectionData.i_protocol_access_read;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "protocol.access.write"; val = m_connectionData.i_protocol_access_write;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "protocol.maxconnections.value"; val = m_connectionData.i_protocol_maxconnections_value;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "protocol.paired.enable"; val = m_connectionData.i_protocol_paired_enable;
                sec_SetParam(connectionId, ref tag, ref val);
                // The field i_protocol_portisopen_enable is sent under the tag
                // protocol.portopencondition.enable.
                tag = "protocol.portopencondition.enable"; val = m_connectionData.i_protocol_portisopen_enable;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "protocol.reconnect.enable"; val = m_connectionData.i_protocol_reconnect_enable;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "protocol.reconnect.timeout"; val = m_connectionData.i_protocol_reconnect_timeout;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "protocol.telnet.dtr"; val = m_connectionData.i_protocol_telnet_dtr;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "protocol.telnet.rts"; val = m_connectionData.i_protocol_telnet_rts;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "protocol.telnet.dcd"; val = m_connectionData.i_protocol_telnet_dcd;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "protocol.dynamic.enable"; val = m_connectionData.i_protocol_dynamic_enable;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "network.keepalive.enable"; val = m_connectionData.i_network_keepalive_enable;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "network.keepalive.noreply"; val = m_connectionData.i_network_keepalive_noreply;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "network.keepalive.timeout"; val = m_connectionData.i_network_keepalive_timeout;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "network.break.enable"; val = m_connectionData.i_network_break_enable;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "network.break.timeout"; val = m_connectionData.i_network_break_timeout;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "security.auth.enable"; val = m_connectionData.i_security_auth_enable;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "security.auth.dll"; val = m_connectionData.s_security_auth_dll;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "security.auth.pwd"; val = m_connectionData.s_security_auth_pwd;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "security.crypt.enable"; val = m_connectionData.i_security_crypt_enable;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "security.crypt.dll"; val = m_connectionData.s_security_crypt_dll;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "proxy.dns"; val = m_connectionData.i_proxy_dns;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "proxy.host.port"; val = m_connectionData.i_proxy_host_port;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "proxy.type"; val = m_connectionData.s_proxy_type;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "proxy.host.name"; val = m_connectionData.s_proxy_host_name;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "proxy.auth.user"; val = m_connectionData.s_proxy_auth_user;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "proxy.auth.pwd"; val = m_connectionData.s_proxy_auth_pwd;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "ctrlsconn.dcd"; val = m_connectionData.i_ctrlsconn_dcd;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "ctrlsconn.dtr"; val = m_connectionData.i_ctrlsconn_dtr;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "ctrlsconn.rts"; val = m_connectionData.i_ctrlsconn_rts;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "ctrldisconn.dcd"; val = m_connectionData.i_ctrldisconn_dcd;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "ctrldisconn.dtr"; val = m_connectionData.i_ctrldisconn_dtr;
                sec_SetParam(connectionId, ref tag, ref val);
                tag = "ctrldisconn.rts"; val = m_connectionData.i_ctrldisconn_rts;
                sec_SetParam(connectionId, ref tag, ref val);
                // If service registration fails, the just-created connection is deleted so no
                // unregistered connection is left, and IsCreate is not set.
                if (!sec_AddConnectionService(connectionId))
                {
                    sec_DeleteConnection(connectionId);
                    return false;
                }                
            }
            else
            {
                return false;
            }
            // Reached only after both creation and registration succeeded.
            this.isCreate = true;
            return true;
        }
       /// <summary>
       /// 删除虚拟端口
       /// </summary>
       /// <returns></returns>
        public Boolean Delete()
        {
            // Stays -1 if no connection with the name is found.
            int connectionId = -1;
            // Deletion works only by name, so the lookup uses the port at the time of this call,
            // not the one used at creation.
            name = "SolnotraServerComPort" + port;
            object n = name;

            // Returns true only when the name is found and the native delete succeeds. Otherwise
            // it returns false and IsCreate is left as it was.
            if (ConnectionNameToID(n.ToString(), ref connectionId))
            {
                if (sec_DeleteConnection(connectionId))
                {
                    this.isCreate = false;
                    return true;
                }
            }
            return false;
        }
        #region 一些方法
        /// <summary>
        /// Asks the service for all connection ids, reads each one's "name" parameter and returns
        /// the first id whose name compares equal. id is -1 on failure or when nothing matches.
        /// </summary>
        private Boolean ConnectionNameToID(String name, ref int id)
        {
            id = -1;
            Object ids = 0;
            object val = 0;
            object tag = 0;
            if (sec_GetConnectionsList(ref ids))
            {
                // The list is used only when it comes back as an array. It is cast to object[],
                // and each element is unboxed as int.
                if (ids != null && ids.GetType().IsArray)
                {
                    object[] arr = (object[])ids;
                    int count = arr.Count();
                    for (int i = 0; i < count; i++)
                    {
                        tag = "name";
                        // val is reset each pass so that, if sec_GetParam leaves it untouched, the
                        // comparison sees "0" rather than the previous connection's name.
                        val = 0;
                        sec_GetParam((int)arr[i], ref tag, ref val);
                        // String.Compare here is case-sensitive and culture-aware. If several
                        // connections share the name, the first match wins.
                        if (String.Compare(val.ToString(), name) == 0)
                        {
                            id = (int)arr[i];
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The parameter has the same name as the field and hides it. The constructor passes the
        /// field by ref, so these writes land on the field.
        /// </summary>
        private void InitConnectionStruct(ref ConnectionData m_connectionData)
        {
            m_connectionData.i_port_sendmode_mode = 0;
            m_connectionData.i_port_sendmode_param = 0;
            m_connectionData.s_port_settings = "9600,N,8,1";
            m_connectionData.i_protocol_access_read = 4;
            m_connectionData.i_protocol_access_write = 4;
            m_connectionData.i_protocol_paired_enable = 0;
            m_connectionData.i_protocol_telnet_dtr = 0;
            m_connectionData.i_protocol_telnet_rts = 0;
            m_connectionData.i_protocol_telnet_dcd = 0;
            // Reconnect is enabled by default with a timeout value of 5000. Keepalive, break
            // detection, authentication, encryption and proxy stay disabled or empty.
            m_connectionData.i_protocol_reconnect_enable = 1;
            m_connectionData.i_protocol_reconnect_timeout = 5000;
            m_connectionData.i_protocol_portisopen_enable = 0;
            m_connectionData.i_protocol_maxconnections_value = 25;
            m_connectionData.i_protocol_dynamic_enable = 0;
            m_connectionData.i_network_nagle_enable = 0;
            m_connectionData.i_network_keepalive_enable = 0;
            m_connectionData.i_network_keepalive_timeout = 7000;
            m_connectionData.i_network_keepalive_noreply = 1000;
            m_connectionData.i_network_break_enable = 0;
            m_connectionData.i_network_break_timeout = 10000;
            m_connectionData.i_security_crypt_enable = 0;
            m_connectionData.s_security_crypt_dll = "";
            m_connectionData.i_security_auth_enable = 0;
            // An auth DLL name is set even though authentication is disabled above; it is sent
            // under security.auth.dll.
            m_connectionData.s_security_auth_dll = "auth.dll";
            m_connectionData.s_security_auth_pwd = "";
            m_connectionData.i_proxy_dns = 0;
            m_connectionData.i_proxy_host_port = 0;
            m_connectionData.s_proxy_auth_user = "";
            m_connectionData.s_proxy_auth_pwd = "";
            m_connectionData.s_proxy_host_name = "";
            m_connectionData.s_proxy_type = "";
            m_connectionData.i_ctrlsconn_dtr = 0;
            m_connectionData.i_ctrlsconn_rts = 0;
            m_connectionData.i_ctrlsconn_dcd = 0;
            m_connectionData.i_ctrldisconn_dtr = 0;
            m_connectionData.i_ctrldisconn_rts = 0;
            m_connectionData.i_ctrldisconn_dcd = 0;
        }

        #endregion
        #region 结构体
        /// <summary>
        /// Holds one field per native setting, prefixed i_ for ints and s_ for strings. As a
        /// private nested struct, it lives only in this class's m_connectionData field.
        /// </summary>
        struct ConnectionData
        {
            public String s_port_settings;
            public int i_port_sendmode_mode;
            public int i_port_sendmode_param;
            public int i_protocol_access_read;
            public int i_protocol_access_write;
            public int i_protocol_paired_enable;
            public int i_protocol_telnet_dtr;
            public int i_protocol_telnet_rts;
            public int i_protocol_telnet_dcd;
            public int i_protocol_reconnect_enable;
            public int i_protocol_reconnect_timeout;
            public int i_protocol_portisopen_enable;
            public int i_protocol_maxconnections_value;
            public int i_protocol_dynamic_enable;
            public int i_network_nagle_enable;
            public int i_network_keepalive_enable;
            public int i_network_keepalive_timeout;
            public int i_network_keepalive_noreply;
            public int i_network_break_enable;
            public int i_network_break_timeout;
            public String s_security_auth_dll;
            public String s_security_auth_pwd;
            public int i_security_auth_enable;
            public String s_security_crypt_dll;
            public int i_security_crypt_enable;
            public String s_proxy_type;
            public int i_proxy_dns;
            public String s_proxy_host_name;
            public int i_proxy_host_port;
            public String s_proxy_auth_user;
            public String s_proxy_auth_pwd;
            public int i_ctrlsconn_dtr;
            public int i_ctrlsconn_rts;
            public int i_ctrlsconn_dcd;
            public int i_ctrldisconn_dtr;
            public int i_ctrldisconn_rts;
            public int i_ctrldisconn_dcd;
        }
        #endregion
    }
}
