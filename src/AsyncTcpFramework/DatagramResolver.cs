/*
 * Splits buffered text into datagrams that each end with a fixed end tag, and hands back any
 * unterminated tail so the caller can append more data and resolve again.
 */
using System;
using System.Collections;
namespace AsyncTcpFramework
{
    public class DatagramResolver
    {
        private string endTag;
       
        /// <summary>
        /// Leaves endTag null, so this base class's Resolve has no tag to search for.
        /// </summary>
        protected DatagramResolver()
        {
        }
      
        public DatagramResolver(string endTag) 
        {
            if(endTag == null) 
            {
                throw new ArgumentNullException("结束标记不能为null");
            }
            if(endTag == string.Empty)
            {
                throw new ArgumentException("结束标记符号不能为空字符串");
            }
            this.endTag = endTag;
        }
       
        public string EndTag 
        {
            get{return this.endTag;}
        }

        /// <summary>
        /// Each returned datagram keeps its end tag. With tag "\r\n", the input "ab\r\ncd\r\nef"
        /// yields "ab\r\n" and "cd\r\n", and rawDatagram is left as "ef". With no tag found, the
        /// result is an empty array and the input is unchanged.
        /// </summary>
        public virtual string[] Resolve(ref string rawDatagram)
        {            
            ArrayList list = new ArrayList();
            int beginIndex = -1;
            while(true)
            {
                beginIndex = rawDatagram.IndexOf(this.endTag,beginIndex+1);
                if (beginIndex == -1)
                {
                    break;
                }
                string datagram = rawDatagram.Substring(0, beginIndex + this.endTag.Length);
                list.Add(datagram);               
                if(beginIndex + this.endTag.Length >= rawDatagram.Length)
                {
                    rawDatagram = string.Empty;
                    break;
                }
                rawDatagram = rawDatagram.Substring(beginIndex + this.endTag.Length, rawDatagram.Length - datagram.Length);
                // Resets the search so it starts at index 0 of the shortened buffer.
                beginIndex = -1;           
            }
            
            string[] datagramArray = new string[list.Count];
            list.CopyTo(datagramArray);
            return datagramArray;
        }
    }
}
