// Stand-in for the Conditions library (CuttingEdge.Conditions style pre/postcondition checks). It does
// the work in plain .NET: each failing check throws the exception its caller expects.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Conditions
{
    public static class Condition
    {
        public static ConditionValidator<T> Requires<T>(T value) { return Requires(value, "value"); }
        public static ConditionValidator<T> Requires<T>(T value, string argumentName) { return new ConditionValidator<T>(value, argumentName, ConditionKind.Requires, null); }
        public static ConditionValidator<T> Ensures<T>(T value) { return Ensures(value, "value"); }
        public static ConditionValidator<T> Ensures<T>(T value, string argumentName) { return new ConditionValidator<T>(value, argumentName, ConditionKind.Ensures, null); }
        public static ValidatorBuilder<TException> WithExceptionOnFailure<TException>() where TException : Exception { return new ValidatorBuilder<TException>(); }
    }

    /// <summary>Makes validators whose every failing check throws TException.</summary>
    public sealed class ValidatorBuilder<TException> where TException : Exception
    {
        public ConditionValidator<T> Requires<T>(T value) { return Requires(value, "value"); }
        public ConditionValidator<T> Requires<T>(T value, string argumentName)
        {
            return new ConditionValidator<T>(value, argumentName, ConditionKind.Requires, message => Create(message));
        }

        static Exception Create(string message)
        {
            var withMessage = typeof(TException).GetConstructor(new[] { typeof(string) });
            if (withMessage != null)
                return (Exception)withMessage.Invoke(new object[] { message });
            return (Exception)Activator.CreateInstance(typeof(TException));
        }
    }

    /// <summary>Thrown when an Ensures (postcondition) check fails.</summary>
    public class PostconditionException : Exception
    {
        public PostconditionException() : base("Postcondition failed.") { }
        public PostconditionException(string message) : base(message) { }
        public PostconditionException(string message, Exception inner) : base(message, inner) { }
    }

    enum ConditionKind { Requires, Ensures }
    enum FailureKind { Argument, ArgumentNull, ArgumentOutOfRange }

    public class ConditionValidator<T>
    {
        readonly ConditionKind _kind;
        readonly Func<string, Exception> _exceptionFactory;

        public ConditionValidator() : this(default(T), "value", ConditionKind.Requires, null) { }

        internal ConditionValidator(T value, string argumentName, ConditionKind kind, Func<string, Exception> exceptionFactory)
        {
            Value = value;
            ArgumentName = argumentName ?? "value";
            _kind = kind;
            _exceptionFactory = exceptionFactory;
        }

        public T Value { get; }
        public string ArgumentName { get; }

        /// <summary>Throws for a failed check. conditionDescription, when given, replaces the message ({0} = argument name).</summary>
        internal void Fail(FailureKind failure, string defaultMessage, string conditionDescription)
        {
            var message = conditionDescription == null
                ? ArgumentName + " " + defaultMessage
                : conditionDescription.Replace("{0}", ArgumentName);
            if (_exceptionFactory != null)
                throw _exceptionFactory(message);
            if (_kind == ConditionKind.Ensures)
                throw new PostconditionException("Postcondition '" + message + "' failed.");
            switch (failure)
            {
                case FailureKind.ArgumentNull:
                    throw new ArgumentNullException(ArgumentName, message);
                case FailureKind.ArgumentOutOfRange:
                    throw new ArgumentOutOfRangeException(ArgumentName, Value, message);
                default:
                    throw new ArgumentException(message, ArgumentName);
            }
        }
    }

    public static class ValidatorExtensions
    {
        public static ConditionValidator<T> IsNotNull<T>(this ConditionValidator<T> validator) { return IsNotNull(validator, null); }
        public static ConditionValidator<T> IsNotNull<T>(this ConditionValidator<T> validator, string conditionDescription)
        {
            if (validator.Value == null)
                validator.Fail(FailureKind.ArgumentNull, "should not be null.", conditionDescription);
            return validator;
        }
        public static ConditionValidator<T> IsNull<T>(this ConditionValidator<T> validator)
        {
            if (validator.Value != null)
                validator.Fail(FailureKind.Argument, "should be null.", null);
            return validator;
        }
        public static ConditionValidator<T> IsNotEqualTo<T>(this ConditionValidator<T> validator, T value) { return IsNotEqualTo(validator, value, null); }
        public static ConditionValidator<T> IsNotEqualTo<T>(this ConditionValidator<T> validator, T value, string conditionDescription)
        {
            if (EqualityComparer<T>.Default.Equals(validator.Value, value))
                validator.Fail(FailureKind.Argument, "should not be equal to " + Show(value) + ".", conditionDescription);
            return validator;
        }
        public static ConditionValidator<T> IsEqualTo<T>(this ConditionValidator<T> validator, T value)
        {
            if (!EqualityComparer<T>.Default.Equals(validator.Value, value))
                validator.Fail(FailureKind.Argument, "should be equal to " + Show(value) + ".", null);
            return validator;
        }
        public static ConditionValidator<T> IsGreaterOrEqual<T>(this ConditionValidator<T> validator, T minValue) where T : IComparable
        {
            if (Compare(validator.Value, minValue) < 0)
                validator.Fail(FailureKind.ArgumentOutOfRange, "should be equal to or greater than " + Show(minValue) + ".", null);
            return validator;
        }
        public static ConditionValidator<T> IsGreaterThan<T>(this ConditionValidator<T> validator, T minValue) where T : IComparable
        {
            if (Compare(validator.Value, minValue) <= 0)
                validator.Fail(FailureKind.ArgumentOutOfRange, "should be greater than " + Show(minValue) + ".", null);
            return validator;
        }
        public static ConditionValidator<string> IsNotNullOrEmpty(this ConditionValidator<string> validator)
        {
            if (validator.Value == null)
                validator.Fail(FailureKind.ArgumentNull, "should not be null or an empty string.", null);
            if (validator.Value.Length == 0)
                validator.Fail(FailureKind.Argument, "should not be null or an empty string.", null);
            return validator;
        }
        public static ConditionValidator<string> IsNotNullOrWhiteSpace(this ConditionValidator<string> validator)
        {
            if (validator.Value == null)
                validator.Fail(FailureKind.ArgumentNull, "should not be null or white space.", null);
            if (string.IsNullOrWhiteSpace(validator.Value))
                validator.Fail(FailureKind.Argument, "should not be null or white space.", null);
            return validator;
        }

        // null sorts before every value, as in Comparer<T>.Default.
        static int Compare<T>(T left, T right) where T : IComparable
        {
            if (left == null) return right == null ? 0 : -1;
            if (right == null) return 1;
            return left.CompareTo(right);
        }

        static string Show(object value) { return value == null ? "null" : value.ToString(); }
    }
}
