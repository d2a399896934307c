/*
 * An exception with no members of its own. The protected SerializationInfo constructor lets a
 * serialized instance be rebuilt.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace CrtImplementationDetails
{
    [Serializable]
    internal class OpenMPWithMultipleAppdomainsException : Exception
    {
        public OpenMPWithMultipleAppdomainsException()
        {
        }
        protected OpenMPWithMultipleAppdomainsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
