// Stand-in for Microsoft.Xna.Framework.GamerServices, the Xbox 360 system services (Guide,
// profiles, marketplace), which MonoGame does not have and these machines cannot offer.
// Nothing is rebuilt: the game is a trial that cannot be bought, no profile is signed in,
// and message boxes are written to standard output.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The icon a message box shows.
    /// </summary>
    public enum MessageBoxIcon
    {
        None,
        Error,
        Warning,
        Alert
    }

    /// <summary>
    /// The system guide: trial state, message boxes and the marketplace.
    /// </summary>
    public static class Guide
    {
        /// <summary>
        /// Nothing has been bought, so the game is a trial. Only a test's own call may set this.
        /// </summary>
        public static bool SimulateTrialMode = true;

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        /// <summary>
        /// No system screen ever stays open over the game.
        /// </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Writes the title and text to standard output and completes at once.
        /// </summary>
        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Console.WriteLine("[Message box] " + title + ": " + text);
            CompletedResult result = new CompletedResult(state);
            if (callback != null)
                callback(result);
            return result;
        }

        /// <summary>
        /// There is no marketplace here: says so and changes nothing.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("[Marketplace] not available for " + player);
        }
    }

    /// <summary>
    /// What a signed-in profile may do.
    /// </summary>
    public class GamerPrivileges
    {
        public bool AllowPurchaseContent = false;
    }

    /// <summary>
    /// A profile signed in on one pad.
    /// </summary>
    public class SignedInGamer
    {
        public bool IsSignedInToLive = false;
        public GamerPrivileges Privileges = new GamerPrivileges();
    }

    /// <summary>
    /// The profiles signed in on each pad.
    /// </summary>
    public static class Gamer
    {
        /// <summary>
        /// The profile on each of the four pads: none is signed in.
        /// </summary>
        public static readonly SignedInGamer[] SignedInGamers = new SignedInGamer[4];
    }

    /// <summary>
    /// The component the game adds to reach the system services; here it starts the virtual pad.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Attaches the virtual pad (stubs/VirtualGamePad.cs); does nothing if SDL cannot.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            Microsoft.Xna.Framework.Input.VirtualGamePad.Start();
        }

        /// <summary>
        /// Feeds the virtual pad from the keyboard; the game reads it on its next GamePad.GetState.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            Microsoft.Xna.Framework.Input.VirtualGamePad.Update();
        }

        /// <summary>
        /// Forgets the virtual pad before the game shuts SDL down.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Microsoft.Xna.Framework.Input.VirtualGamePad.Stop();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// An operation that finished when it was begun.
    /// </summary>
    public class CompletedResult : IAsyncResult
    {
        readonly ManualResetEvent waitHandle = new ManualResetEvent(true);

        public CompletedResult(object state)
        {
            AsyncState = state;
        }

        public object AsyncState { get; private set; }
        public WaitHandle AsyncWaitHandle { get { return waitHandle; } }
        public bool CompletedSynchronously { get { return true; } }
        public bool IsCompleted { get { return true; } }
    }
}
