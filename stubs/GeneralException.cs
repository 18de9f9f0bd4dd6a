// Stand-in for the controller SDK's general exception: an exception whose message is the first
// argument. The class, method and extra text are not kept.
using System;

namespace DRAVEVIO.Robotics
{
    public class GeneralException : Exception
    {
        public GeneralException(string message, string className, string methodName, string text)
            : base(message)
        {
        }
    }
}
