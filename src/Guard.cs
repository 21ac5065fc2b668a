using System;

namespace DalraVel
{
    /// <summary>
    /// Assert class
    /// </summary>
    public class Guard
    {
        /// <summary>
        /// The message is ignored and nothing is checked.
        /// </summary>
        public static void NoOp(string message)
        {

        }

        /// <summary>
        /// вызвать <see cref="System.Exception"/>
        /// </summary>
        public static void Fail(string message)
        {
            throw new System.Exception(message);
        }
        /// <summary>
        /// Если <paramref name="message"/> не пуста, вызывается <see cref="System.Exception"/>
        /// </summary>
        public static void FailIfNotEmpty(string message)
        {
            // Null and empty both pass; any other text, even whitespace, throws with that text.
            if (!string.IsNullOrEmpty(message))
            {
                throw new System.Exception(message);
            }
        }
    }
}
