/*
 * Serializable list of user ids that starts empty on the parameterless path.
 */
using System;
using System.Collections.Generic;

namespace Assets.Main.src.app.model
{
    [Serializable]
    public class CookieVo
    {
        public List<String> UserIds = new List<String>();

        public CookieVo()
        {
        }

        /// <summary>
        /// Replaces the list with one holding only lastUserId; a null argument gives a one-element
        /// list containing null.
        /// </summary>
        public CookieVo(String lastUserId)
        {
            UserIds = new List<String>
            {
                lastUserId
            };

        }
    }
}
