/*
 * Exception type with no message or data of its own.
 */
using System;

namespace FxCom.modules.model.ProtocolFx
{
    class QuitDataFrameException:Exception
    {
        public QuitDataFrameException()
        {

        }
    }
}
