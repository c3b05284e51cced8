/*
 * Base type for offer conditions. GetConditions keeps only items whose runtime type is exactly T,
 * so subclasses of T are not returned.
 */
using System.Collections.Generic;
using System.Linq;

namespace Assets.Main.src.app.screens.specialOffer.condition
{
    public class Condition
    {
        public static List<T> GetConditions<T>(List<Condition> conditions)
        {
            return conditions.FindAll(x => x.GetType() == typeof(T)).Cast<T>().ToList();
        }
    }
}
