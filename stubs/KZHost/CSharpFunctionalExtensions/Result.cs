// Stand-in for the KZ host's own fork of CSharpFunctionalExtensions: a result that succeeds, fails, is cancelled
// or succeeds with a warning (notification), with the chaining extensions the add-in calls.
using System;

namespace CSharpFunctionalExtensions
{
    public class Result
    {
        protected Result(bool isFailure, bool isCanceled, string error, string warning, object errObj)
        {
            IsFailure = isFailure;
            IsCanceled = isCanceled;
            Error = error;
            Warning = warning;
            ErrObj = errObj;
        }

        public bool IsFailure { get; }
        public bool IsSuccess => !IsFailure;
        /// <summary>A failure caused by the user's cancel.</summary>
        public bool IsCanceled { get; }
        /// <summary>A success that carries a warning.</summary>
        public bool IsWarning => IsSuccess && Warning != null;
        public string Error { get; }
        public string Warning { get; }
        /// <summary>The object (often an exception) attached to a failure.</summary>
        public object ErrObj { get; }

        public static Result Ok() => new Result(false, false, null, null, null);
        public static Result<T> Ok<T>(T value) => new Result<T>(value, false, false, null, null, null);
        public static Result Fail(string error) => new Result(true, false, error, null, null);
        public static Result Fail(string error, object errObj) => new Result(true, false, error, null, errObj);
        public static Result<T> Fail<T>(string error) => new Result<T>(default(T), true, false, error, null, null);
        public static Result<T> Fail<T>(string error, object errObj) => new Result<T>(default(T), true, false, error, null, errObj);
        public static Result Cancel(string error) => new Result(true, true, error, null, null);
        public static Result<T> Cancel<T>(string error) => new Result<T>(default(T), true, true, error, null, null);
        public static Result Notification(string warning) => new Result(false, false, null, warning, null);
        public static Result<T> Notification<T>(T value, string warning) => new Result<T>(value, false, false, null, warning, null);

        /// <summary>This failure, or this success with a warning, passed on as another type of result.</summary>
        internal Result<T> FailAs<T>(string error = null) => new Result<T>(default(T), IsFailure, IsCanceled, error ?? Error, Warning, ErrObj);
        internal Result FailAs(string error = null) => new Result(IsFailure, IsCanceled, error ?? Error, Warning, ErrObj);
    }

    public class Result<T> : Result
    {
        private readonly T _value;

        protected internal Result(T value, bool isFailure, bool isCanceled, string error, string warning, object errObj)
            : base(isFailure, isCanceled, error, warning, errObj)
        {
            _value = value;
        }

        public T Value
        {
            get
            {
                if (IsFailure)
                    throw new InvalidOperationException("Нет значения у неуспешного результата: " + Error);
                return _value;
            }
        }
    }
}
