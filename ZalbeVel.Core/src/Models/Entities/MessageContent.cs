/*
 * Message screen with a description and label/value pairs. It has two exits: the main button
 * (ButtonText) leads to NextContent, and the optional button (OptionalButtonText) leads to
 * OptionalContent.
 */
using System;
using System.Collections.Generic;

namespace ZalbeVel.Core.Models.Entities
{
    public class MessageContent : Content
    {
        public MessageContent()
        {

        }
        public string Description { get; set; }
        public List<Tuple<string, string>> Items { get; set; }
        public string ButtonText { get; set; }
        public Content NextContent { get; set; }
        public string OptionalButtonText { get; set; }
        public Content OptionalContent { get; set; }
    
    }
}
