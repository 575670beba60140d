/*
 * Result types carry an operation's outcome as Success, Error or Cancelled, with an optional
 * message, exception and value. Callers build them through the static factories, because every
 * concrete subclass is a private nested class. Each constructor chains down to the one that sets
 * Status. Any constructor that takes an error message therefore records Error.
 */
using System;

namespace SelvaVan.Core
{
	public abstract class Result
	{
		public bool IsError => Status == State.Error;
		public bool IsSuccess => Status == State.Success;
		public bool IsCancelled => Status == State.Cancelled;

		public object Value { get; private set; }
		public string ErrorMessage { get; private set; }
		public State Status { get; private set; }
		public Exception Exception { get; private set; }

		public static Result<T> From<T>(T value)
		{
			return Result<T>.From(value);
		}

		public static Result<T> From<T>(T value, string errorMessage, Exception exception = null)
		{
			return Result<T>.From(value, errorMessage, exception);
		}

		public static Result<T> FromErrorMessage<T>(string errorMessage)
		{
			return Result<T>.FromErrorMessage(errorMessage);
		}

		public static Result<T> FromException<T>(Exception exception, string apiErrorMessage)
		{
			return Result<T>.FromException(exception, apiErrorMessage);
		}

		/// <summary>
		/// This chains through the message constructor, so Status becomes Error and ErrorMessage is
		/// set before Exception is assigned.
		/// </summary>
		protected Result(Exception exception, string apiErrorMessage)
			: this(apiErrorMessage)
		{
			Exception = exception;
		}

		protected Result(string errorMessage) : this(State.Error)
		{
			ErrorMessage = errorMessage;
		}

		protected Result(State state)
		{
			Status = state;
		}

		/// <summary>
		/// Private subclasses let the abstract base be created only through Cancelled and Error.
		/// </summary>
		class CancelledResult : Result
		{
			public CancelledResult() : base(State.Cancelled)
			{ }
		}

		class ErrorResult : Result
		{
			public ErrorResult() : base(State.Error)
			{ }
			public ErrorResult(string errorMessage) : base(errorMessage)
			{ }
		}

		/// <summary>
		/// Each read builds a new instance, so test IsCancelled or IsError rather than comparing
		/// references.
		/// </summary>
		public static Result Cancelled => new CancelledResult();
		public static Result Error => new ErrorResult();

		/// <summary>
		/// Success | Error | Cancelled
		/// </summary>
		public enum State
		{
			Success,
			Error,
			Cancelled
		}
	}

	public abstract class Result<T> : Result
	{
		/// <summary>
		/// This hides the base Value. Code holding only a Result reference reads the base property,
		/// not this typed one.
		/// </summary>
		public new T Value { get; private set; }

		/// <summary>
		/// This private constructor is reached only by SuccessResult, so From(value) is the only
		/// way to get a Success state.
		/// </summary>
		Result(T o) : base(State.Success)
		{
			Value = o;
		}

		protected Result(State state) : base(state)
		{ }

		protected Result(string errorMessage) : base(errorMessage)
		{ }

		protected Result(Exception exception, string apiErrorMessage) : base(exception, apiErrorMessage)
		{ }

		/// <summary>
		/// This keeps a value but still reports Error, because it chains to the exception and
		/// message constructor.
		/// </summary>
		protected Result(T value, string errorMessage, Exception exception = null)
			: base(exception, errorMessage)
		{
			Value = value;
		}

		class CancelledResult : Result<T>
		{
			public CancelledResult() : base(State.Cancelled)
			{ }
		}

		class ErrorResult : Result<T>
		{
			public ErrorResult() : base(State.Error)
			{ }
			public ErrorResult(string errorMessage) : base(errorMessage)
			{ }

			public ErrorResult(T value, string errorMessage, Exception exception = null) : base(value, errorMessage, exception)
			{ }
			public ErrorResult(Exception exception, string apiErrorMessage)
				: base(exception, apiErrorMessage)
			{ }
		}

		class SuccessResult : Result<T>
		{
			public SuccessResult(T t) : base(t)
			{ }
		}

		public static Result<T> Cancelled => new CancelledResult();
		public static Result<T> Error => new ErrorResult();

		public static Result<T> From(T value)
		{
			return new SuccessResult(value);
		}

		/// <summary>
		/// A result from this overload has IsSuccess false even though Value is filled.
		/// </summary>
		public static Result<T> From(T value, string errorMessage, Exception exception = null)
		{
			return new ErrorResult(value, errorMessage, exception);
		}

		public static Result<T> FromErrorMessage(string errorMessage)
		{
			return new ErrorResult(errorMessage);
		}

		public static Result<T> FromException(Exception exception, string apiErrorMessage)
		{
			return new ErrorResult(exception, apiErrorMessage);
		}
	}
}
