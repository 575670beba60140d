using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Conditions
{
    public static class Condition
    {
        public static ConditionValidator<T> Requires<T>(T value) { throw null; }
        public static ConditionValidator<T> Requires<T>(T value, string argumentName) { throw null; }
        public static ConditionValidator<T> Ensures<T>(T value) { throw null; }
        public static ValidatorBuilder<TException> WithExceptionOnFailure<TException>() where TException : Exception { throw null; }
    }
    public sealed class ValidatorBuilder<TException> where TException : Exception
    {
        public ConditionValidator<T> Requires<T>(T value) { throw null; }
        public ConditionValidator<T> Requires<T>(T value, string argumentName) { throw null; }
    }
    public class ConditionValidator<T> { }
    public static class ValidatorExtensions
    {
        public static ConditionValidator<T> IsNotNull<T>(this ConditionValidator<T> validator) { throw null; }
        public static ConditionValidator<T> IsNotNull<T>(this ConditionValidator<T> validator, string conditionDescription) { throw null; }
        public static ConditionValidator<T> IsNull<T>(this ConditionValidator<T> validator) { throw null; }
        public static ConditionValidator<T> IsNotEqualTo<T>(this ConditionValidator<T> validator, T value) { throw null; }
        public static ConditionValidator<T> IsNotEqualTo<T>(this ConditionValidator<T> validator, T value, string conditionDescription) { throw null; }
        public static ConditionValidator<T> IsEqualTo<T>(this ConditionValidator<T> validator, T value) { throw null; }
        public static ConditionValidator<T> IsGreaterOrEqual<T>(this ConditionValidator<T> validator, T minValue) where T : IComparable { throw null; }
        public static ConditionValidator<T> IsGreaterThan<T>(this ConditionValidator<T> validator, T minValue) where T : IComparable { throw null; }
        public static ConditionValidator<string> IsNotNullOrEmpty(this ConditionValidator<string> validator) { throw null; }
        public static ConditionValidator<string> IsNotNullOrWhiteSpace(this ConditionValidator<string> validator) { throw null; }
    }
}
