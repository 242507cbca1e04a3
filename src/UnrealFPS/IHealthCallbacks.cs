namespace UnrealFPS
{
        /// <summary>
        /// Health of a soldier or of the player.
        /// </summary>
        public interface IHealthCallbacks
        {
                int Health { get; set; }

                int MaxHealth { get; set; }

                bool IsAlive { get; }

                void TakeDamage(int damage);
        }
}
