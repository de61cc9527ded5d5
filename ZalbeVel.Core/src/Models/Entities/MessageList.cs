/*
 * Screen listing entries under a subtitle. Each entry pairs a string with its Information block,
 * and a button leads on to NextContent.
 */
using System;
using System.Collections.Generic;

namespace ZalbeVel.Core.Models.Entities
{
    public class MessageList : Content
    {
        public MessageList()
        {

        }
        public string SubTitle { get; set; }

        public List<Tuple<string, Information>> Items { get; set; }

        public string ButtonText { get; set; }

        public Content NextContent { get; set; }
    }
}
