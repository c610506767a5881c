namespace Mirai.Common.System
{
    using global::System;

    /// <summary>
    /// Represents an optional component of the game.
    /// </summary>
    public abstract class MiraiProvider
    {
        /// <summary>
        /// Gets the <see cref="Game"/> instance that this provider is attached to.
        /// </summary>
        public Game Game { get; private set; }

        /// <summary>
        /// Called to initialize the provider.
        /// </summary>
        protected virtual void Initialize()
        {
        }

        /// <summary>
        /// Can run only once per provider; a second call throws even with the same game.
        /// </summary>
        internal void Initialize(Game game)
        {
            if (this.Game != null)
            {
                throw new InvalidOperationException("Already initialized");
            }

            this.Game = game;
            // Game is set before the virtual hook so overrides can already use it.
            this.Initialize();
        }
    }
}
