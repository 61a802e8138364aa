/*
 * Integer codes for two exercise operations and their results; a result of 0 means success, and in
 * both sets MAX is one past the last code.
 */
#region

using System;

#endregion

namespace TELNERIO.Common.PlayerExerciseDef
{
    public class ExerciseOpType
    {
        public const Int32 INVALID = 0;
        public const Int32 FAST_EXEC = 1;
        public const Int32 MULTI_EXEC = 2;
        public const Int32 MAX = 3;
    };

    public class ExerciseOpResultCode
    {
        public const Int32 SUCCESS = 0;
        public const Int32 FAIL_NO_ENOUGH_SMONEY = 1;
        public const Int32 FAIL_VIP_LIMIT = 2;
        public const Int32 MAX = 3;
    }
}
