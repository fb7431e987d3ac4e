// Stand-in for the KZ host's own fork of CSharpFunctionalExtensions: the chaining extensions of Result. OnSuccess*
// pass a failure, and a success that carries a warning (a notification), on unchanged.
using System;
using NLog;

namespace CSharpFunctionalExtensions
{
    public static class ResultExtensions
    {
        public static Result OnSuccess(this Result result, Action action)
        {
            if (result.IsFailure || result.IsWarning)
                return result;
            action();
            return result;
        }

        public static Result OnSuccess(this Result result, Func<Result> func) => result.IsFailure || result.IsWarning ? result : func();

        public static Result<K> OnSuccess<K>(this Result result, Func<K> func) => result.IsFailure || result.IsWarning ? result.FailAs<K>() : Result.Ok(func());

        public static Result<K> OnSuccess<K>(this Result result, Func<Result<K>> func) => result.IsFailure || result.IsWarning ? result.FailAs<K>() : func();

        public static Result<T> OnSuccess<T>(this Result<T> result, Action<T> action)
        {
            if (result.IsFailure || result.IsWarning)
                return result;
            action(result.Value);
            return result;
        }

        public static Result<K> OnSuccess<T, K>(this Result<T> result, Func<T, K> func) => result.IsFailure || result.IsWarning ? result.FailAs<K>() : Result.Ok(func(result.Value));

        public static Result OnSuccess<T>(this Result<T> result, Func<T, Result> func) => result.IsFailure || result.IsWarning ? result.FailAs() : func(result.Value);

        public static Result<K> OnSuccess<T, K>(this Result<T> result, Func<T, Result<K>> func) => result.IsFailure || result.IsWarning ? result.FailAs<K>() : func(result.Value);

        /// <summary>Runs the function on the value and disposes of the value afterwards.</summary>
        public static Result<K> OnSuccessWithUsing<T, K>(this Result<T> result, Func<T, Result<K>> func) where T : IDisposable
        {
            if (result.IsFailure || result.IsWarning)
                return result.FailAs<K>();
            using (result.Value)
                return func(result.Value);
        }

        public static Result OnSuccessWithUsing<T>(this Result<T> result, Func<T, Result> func) where T : IDisposable
        {
            if (result.IsFailure || result.IsWarning)
                return result.FailAs();
            using (result.Value)
                return func(result.Value);
        }

        public static Result OnFailure(this Result result, Action<string> action)
        {
            if (result.IsFailure)
                action(result.Error);
            return result;
        }

        public static Result<T> OnFailure<T>(this Result<T> result, Action<string> action)
        {
            if (result.IsFailure)
                action(result.Error);
            return result;
        }

        public static Result DecorateFailureString(this Result result, Func<string, string> decorate) =>
            result.IsFailure ? result.FailAs(decorate(result.Error)) : result;

        public static Result<T> DecorateFailureString<T>(this Result<T> result, Func<string, string> decorate) =>
            result.IsFailure ? result.FailAs<T>(decorate(result.Error)) : result;

        public static Result WriteToLog(this Result result, Logger logger)
        {
            if (result.IsFailure)
                logger.Error(result.ErrObj as Exception, result.Error);
            else if (result.IsWarning)
                logger.Warn(result.Warning);
            return result;
        }
    }
}
