/*
 * Decides per key whether image upload is allowed by asking an HTTP service once and keeping the
 * answer in a dictionary, so later calls for the same key are answered locally, true or false.
 */
using System.Collections.Generic;
using CyvoZo;
using Newtonsoft.Json;

namespace DalsaVia
{
    class TUploadPermission
    {
        private Dictionary<string, bool> Fmap = new Dictionary<string, bool>();
        private TBcsHttpClient httpClient = new TBcsHttpClient();

        public bool getPermission(string key)
        {
            {//后台有的话直接返回
                if (Fmap.ContainsKey(key))
                {
                    bool permission = Fmap[key];
                    if (permission)
                    {
                        bcs.appShowMessage(key + "已获取此关键字的权限，为true");
                        return permission;
                    }
                    else
                    {
                        bcs.appShowMessage(key + "已获取此关键字的权限，为false");
                        return permission;
                    }
                }
            }
            // The value added as a second parameter makes each query URL differ from the previous
            // one.
            string url = "http://upd8.corp.example/custom-interface/call/queryUploadEnable?title=" + key + "&_=" + bcs.getCurrentTime(2);
            string response = httpClient.Get(url);
            // An empty reply means the request failed; nothing is stored, so the next call for
            // this key asks the service again.
            if (response == "")
            {
                return false;
            }
            // The reply must be JSON with a boolean imgUploadEnable field; if the field is missing
            // it stays false.
            TJson res = JsonConvert.DeserializeObject(response, typeof(TJson)) as TJson;
            Fmap.Add(key, res.imgUploadEnable);
            if (res.imgUploadEnable)
            {
                bcs.appShowMessage(key + "第一次获取此关键字的权限，为true");
            }
            else
            {
                bcs.appShowMessage(key + "第一次获取此关键字的权限，为false");
            }
            return res.imgUploadEnable;
        }

        class TJson
        {
            public  bool imgUploadEnable
            {
                get;set;
            }
        }


    }
}
