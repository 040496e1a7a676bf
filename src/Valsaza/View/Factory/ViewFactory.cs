/*
 * Turns a view name into a new view instance on each call by comparing the string exactly, case
 * included, against each known name in turn. "Leader Board" and "Save User" produce their real
 * screens only when the runtime platform is Android. On any other platform both names produce a
 * FeatureScreenView instead. Any name not listed, including null, returns null, so callers have to
 * handle that result.
 */
namespace Valsaza.View.Factory
{
    using Valsaza.Lib.View;
    using UnityEngine;

    public class ViewFactory
    {
        public static IView GetView(string s)
        {
            if (s == "Select Level")
            {
                return new SelectLevelView();
            }

            if (s == "Loading Page")
            {
                return new LoadingPage();
            }

            if (s == "Main Menu")
            {
                return new MainMenu();
            }

            if (s == "Select Town")
            {
                return new SelectTown();
            }

            if (s == "Take Off")
            {
                return new TakeOffView();
            }

            if (s == "Results View")
            {
                return new ResultsView();
            }

            if (s == "Game View")
            {
                return new GameView();
            }

            if (s == "How To Play")
            {
                return new HowToPlay();
            }

            if (s == "Test View")
            {
                return new TestView();
            }

            if (s == "Leader Board" && Application.platform == RuntimePlatform.Android)
            {
                return new LeaderBoardView();
            }

            if (s == "Save User" && Application.platform == RuntimePlatform.Android)
            {
                return new SaveUserView();
            }

            // Only non-Android runs reach this line for these two names, because the Android
            // checks above have already returned for them.
            if ((s == "Save User" || s == "Leader Board") && Application.platform != RuntimePlatform.Android)
            {
                return new FeatureScreenView();
            }

            return null;
        }
    }
}
