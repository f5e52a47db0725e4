/*
 * Supplies a key string built from a new GUID on each process run.
 */
using System;

namespace SELREREX.TradePeak.Common
{
    public class Constans
    {
        public static readonly string DocumentContentContentChanged = Guid.NewGuid().ToString();
    }
}
