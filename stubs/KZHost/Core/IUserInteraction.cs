// Stand-in for the KZ host's IUserInteraction and UserInteractionHelpers (TelnoVik.KZ.Core): messages to the user.
using System;
using CSharpFunctionalExtensions;
using TelnoVik.KZ.Core.SharedEnums;

namespace TelnoVik.KZ.Core
{
    public interface IUserInteraction
    {
        void MakeReport(UserInteractionEventLevel level, string message);

        /// <summary>Asks the question with the buttons (YesNo, OkCancel, YesNoCancel, ...) and gives the answer.</summary>
        UserReaction AskForAccept(UserInteractionEventLevel level, string message, UserReaction buttons = UserReaction.YesNo);
    }

    public static class UserInteractionHelpers
    {
        /// <summary>Shows the error of a failed result or the warning of a successful one; a cancel is not shown.</summary>
        public static void ReportErrorOrWarning(IUserInteraction userInteraction, Result result)
        {
            if (result.IsFailure)
            {
                if (!result.IsCanceled)
                    userInteraction.MakeReport(UserInteractionEventLevel.Error, result.Error);
            }
            else if (result.IsWarning)
                userInteraction.MakeReport(UserInteractionEventLevel.Warning, result.Warning);
        }
    }

    /// <summary>Headless: prints the message to standard output and answers with the default button.</summary>
    internal class ConsoleUserInteraction : IUserInteraction
    {
        public ConsoleUserInteraction()
        {
        }

        public void MakeReport(UserInteractionEventLevel level, string message)
        {
            Console.WriteLine($"[{level}] {message}");
        }

        public UserReaction AskForAccept(UserInteractionEventLevel level, string message, UserReaction buttons = UserReaction.YesNo)
        {
            var answer = DefaultAnswer(buttons);
            Console.WriteLine($"[{level}] {message} -> {answer}");
            return answer;
        }

        private static UserReaction DefaultAnswer(UserReaction buttons)
        {
            switch (buttons)
            {
                case UserReaction.YesNo:
                case UserReaction.YesNoCancel:
                    return UserReaction.Yes;
                case UserReaction.OkCancel:
                    return UserReaction.Ok;
                default:
                    return buttons;
            }
        }
    }
}
