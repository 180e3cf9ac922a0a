/*
 * Classifies the machine's connection by running ping in a hidden command shell: no reply from a
 * public host means offline, a reply from a fixed internal host means the internal network, and
 * otherwise the outside network. The upload manager checks once and keeps the result to choose the
 * cloud folder.
 */
using System;
using CyvoZo;
namespace DalsaVia
{
    public enum TEnumNetworkStatus { eOutline,eFsNet, eExtraNet };
    public class TCheckNetworkStatus
    {
        /// <summary>
        /// Returns true when the shell output contains "TTL", which ping prints in its reply lines;
        /// timeout and unknown-host messages lack it and give false.
        /// </summary>
        private bool checkNetwork(string cmd) {
            string fileName = "cmd.exe";
            System.Diagnostics.Process myP =new System.Diagnostics.Process() {
                StartInfo = { FileName = fileName, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, CreateNoWindow = true }
            };
           
            myP.Start();
            myP.StandardInput.WriteLine(cmd);
            myP.StandardInput.WriteLine("exit");
            string strRst = myP.StandardOutput.ReadToEnd();
            myP.WaitForExit();
            myP.Close();
            if (strRst.IndexOf("TTL")!=-1) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The order matters: the internal host is tried only after the public host answered, so an
        /// offline machine is never reported as internal.
        /// </summary>
        public TEnumNetworkStatus checkNetwork() { 
        
            {//第一步，检查是否能访问外网
                string cmd = "ping www.baidu.com -n 2 -w 200";
                if (!this.checkNetwork(cmd))
                {
                    bcs.appShowMessage("checkNetwork 没有联网");
                    return TEnumNetworkStatus.eOutline;
                }
            }
            {// 第二步，检查是否是内网
                string cmd = "ping share.corp.example -n 1 -w 200";
                if (this.checkNetwork(cmd))
                {
                    bcs.appShowMessage("checkNetwork 星河内网");
                    return TEnumNetworkStatus.eFsNet ;
                }
            }
            bcs.appShowMessage("checkNetwork 外网");
            return TEnumNetworkStatus.eExtraNet;

        }

        // 判断是否内网
        public bool isFsNet() {
            string cmd = "ping share.corp.example -n 1 -w 200";
            if (this.checkNetwork(cmd))
            {
                bcs.appShowMessage("checkNetwork 星河内网");
                return true;
            }
            return false;
        }

    }



}
