/*
 * Bridges Pushwoosh's Java ICallback to a C# delegate, and Process hands each Result to Callback.
 */
using System;
using Pushwoosh.Function;

namespace ShootingIllustrated.Droid
{
    class CallbackWrapper : Java.Lang.Object, ICallback
    {
        public Action<Result> Callback { get; set; }

        public void Process(Result result)
        {
            this.Callback.Invoke(result);
        }
    }
}
