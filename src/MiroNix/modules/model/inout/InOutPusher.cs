/*
 * Remembers the last value exchanged with an in-out object, so callers write or report only real
 * changes. push writes a value that differs from the last one, pull reads and reports whether the
 * value moved, and pushPull does one or the other. Separate first-call flags force the first push
 * and the first pull regardless of LastOut, and reset sets them up again.
 */
using System;


using MiroNix.globals.Interfaces;
using MiroNix.modules.controller.inout;


namespace MiroNix.modules.model.inout
{
    internal class InOutPusher<TInOut, TValue> where TInOut : IValue<TValue>
                                                     where TValue : IEquatable<TValue> 
    {
        /// <summary>
        /// Starts as default(TValue), and push, pull and pushPull all share it.
        /// </summary>
        private TValue LastOut;
        private bool b_FirstPull = true;
        private bool b_FirstPush = true;

        private TInOut h_InOut;

        public InOutPusher(TInOut h_IO)
        {
            this.h_InOut = h_IO;
        }


        public void reset()
        {
            b_FirstPull = true;
            b_FirstPush = true;
        }


        public bool push(TValue In)
        {
            bool b_Changed = false;

            // Pushing the value last exchanged is skipped unless this is the first push.
            if (!In.Equals(LastOut) || b_FirstPush)
            {
                this.h_InOut.Value = In;
                b_Changed = true;
            }
            LastOut = In;
            b_FirstPush = false;

            return b_Changed;
        }


        public bool pull(out TValue Out)
        {
            bool b_Changed = false;

            Out = h_InOut.Value;

            // For example, with LastOut 5, reading 5 gives false and reading 7 gives true; the
            // first pull always gives true.
            if (!Out.Equals(LastOut) || b_FirstPull)
            {
                b_Changed = true;
            }
                LastOut = Out;

            b_FirstPull = false;

            return b_Changed;
        }
        

        public bool pushPull(TValue In, out TValue Out)
        {
            bool b_Changed = false;

            // A new input is written and the method returns false. For example, with LastOut 3 and
            // In 4, it writes 4, Out is 4, and the result is false.
            if (!In.Equals(LastOut) || b_FirstPush)
            {
                this.h_InOut.Value = In;
                Out = In;
            }
            else
            {
                // When the input matches LastOut, the object's value is read instead. For example,
                // with LastOut 3, In 3 and the object now holding 6, Out is 6 and the result is
                // true. The first-pull flag is not checked on this path.
                Out = h_InOut.Value;
                if (!Out.Equals(LastOut))
                {
                    b_Changed = true;
                }
            }
            LastOut = Out;
            b_FirstPush = false;
            b_FirstPull = false;

            return b_Changed;
        }


        public TInOut Inout
        {
            get
            {
                return h_InOut;
            }
        }
    }
}
