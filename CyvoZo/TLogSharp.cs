/*
 * Buffers log messages tagged with a numeric type in a thread-safe FIFO queue: any thread can
 * enqueue with addLog, and a consumer drains one entry per getMsg call, which returns false once
 * empty.
 */
using System.Collections.Concurrent;

namespace CyvoZo
{
	class TMsgData
	{
		public string msg;
		public int type;
	}

	class TLogSharp
	{
		public void addLog(TMsgData msg)
		{
			m_msgList.Enqueue(msg);
		}

		public void addLog(string msg,int type = 0)
		{
			TMsgData data = new TMsgData();
			data.msg = msg;
			data.type = type;
			m_msgList.Enqueue(data);
		}

		public bool getMsg(out string msg, out int type)
		{
			// Callers get these placeholders whenever false is returned.
			msg = "none";
			type = -1;

            if (m_msgList.Count == 0) return false;


            TMsgData data = new TMsgData();
            if(m_msgList.TryDequeue(out data) == true)
            {
				msg = data.msg;
				type = data.type;
                return true;
            }

            return false;
        }


        private ConcurrentQueue<TMsgData> m_msgList = new ConcurrentQueue<TMsgData>();
    }
}
