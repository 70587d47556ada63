/*
 * Aggregates several import exceptions into one exception whose Message is an indented tree. Each
 * Add records the exception and appends its message lines with a TabString prefix.
 * throwIfExOccurred throws the container itself only when something was added. Because the
 * container is itself a SapImpExpException, containers can be added to other containers, giving
 * one more indent per level.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using MiroNix.modules.controller.messages;

namespace MiroNix.modules.controller.XmlImpEx
{
    public class SapImpExpExContainer : SapImpExpException
    {
        public static String TabString { get; set; }

        static SapImpExpExContainer()
        {
            TabString = "|   ";
        }

        private List<SapImpExpException> h_Exceptions;
        public List<SapImpExpException> Exceptions
        {
            get
            {
                return this.h_Exceptions;
            }
        }

        private StringBuilder h_MessageBuilder;
        public override String Message
        {
            get
            {
                return this.h_MessageBuilder.ToString();
            }
        }
        public override String ToString()
        {
            return this.Message;
        }

        public Boolean ExceptionOccurred { get; set; }

        public SapImpExpExContainer()
            : this(null)
        {
        }

        public SapImpExpExContainer(Object ExceptionValue)
            : base(SapImpExpException.ExTypeEnum.Container, ExceptionValue)
        {
            this.ExceptionOccurred = false;
            this.h_Exceptions = new List<SapImpExpException>();
            this.h_MessageBuilder = new StringBuilder();
            // The first line is the container's own description, for example "ExType: Container,
            // Value: " followed by the path when it was created with one.
            this.h_MessageBuilder.AppendLine(this.h_Message);
        }

        public void Add(System.Exception h_Exception)
        {
            this.ExceptionOccurred = true;

            SapImpExpException h_ExpImpException;
            if (h_Exception is SapImpExpException)
            {
                h_ExpImpException = (SapImpExpException)h_Exception;
                this.Exceptions.Add(h_ExpImpException);
            }
            else
            {
                // Any other exception is wrapped as Unknown, so the list holds only
                // SapImpExpException instances.
                h_ExpImpException = new SapImpExpException(SapImpExpException.ExTypeEnum.Unknown, h_Exception);
                this.Exceptions.Add(h_ExpImpException);
            }

            // Every line of the added message is prefixed, so a nested container's lines gain one
            // more "|   " per level; a file error inside a directory container appears as "|   |
            // ExType: FileOpen, ...".
            StringReader h_StringReader = new StringReader(h_ExpImpException.Message);
            String h_String;
            while ((h_String = h_StringReader.ReadLine()) != null)
            {
                this.h_MessageBuilder.AppendLine(TabString + h_String);
            }
        }

        public void throwIfExOccurred()
        {
            if (this.ExceptionOccurred)
            {
                throw this;
            }
        }
    }
}
