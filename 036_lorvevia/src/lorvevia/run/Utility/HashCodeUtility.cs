using System.Collections;
using System.Linq;

namespace lorvevia.run.Utility
{
    /// <summary>
    /// Определяет класс для вычисления хэш кодов и хэшей для любых объектов
    /// </summary>
    public static class HashCodeUtility
    {
        /// <summary>
        /// Определяет статические поля с числами,
        /// использующимися при вычисления хэша.
        /// </summary>
        public static readonly int SEED;
        /// <summary>
        /// With SEED, fixed in the static constructor; changing either changes every hash computed
        /// here.
        /// </summary>
        private static readonly int ODD_PRIME_NUMBER;

        static HashCodeUtility()
        {
            ODD_PRIME_NUMBER = 37;
            SEED = 23;
        }

        /// <summary>
        /// Статический метод для высчитывания хэш кода объекта с учетом типа коллекции и сравнения его
        /// </summary>
        /// <param name="seed">Seed-код для вычисления хэша объекта</param>
        /// <param name="obj">Прверяемый на равенство объект</param>
        /// <returns>хэш-код полученного объека с учетом его вида и типа данных</returns>
        public static int Hash(int seed, object obj)
        {
            // Null still shifts the seed, so nulls at different positions give different results.
            if (null == obj)
            {
                //если значение истинно,то есть параметр - null,генерируем новый код на основе ODD_PRIME_NUMBER
                return ODD_PRIME_NUMBER*seed;
            }

            // Strings are enumerable too, but are hashed as a whole instead of per character.
            var coll = obj as IEnumerable;
            // For example, seed 23 and an object with hash 5 give 37*23+5 = 856. Overflow wraps
            // only when the build does not check arithmetic.
            if (null == coll || (obj is string))
            {
                //если coll = null или объект есть строка, тогда генерируем новый hash, 
                //полученный перемножением числа ODD_PRIME_NUMBER и хэш-кода объекта
                return ODD_PRIME_NUMBER*seed + obj.GetHashCode();
            }

            // Folds the elements in order, each result seeding the next; nested collections
            // recurse, and an empty one returns the seed unchanged.
            seed = coll.Cast<object>().Aggregate(seed, Hash);
            return seed;
        }

        /// <summary>
        /// Перегрузка предыдущего метода для обработки объекта неизвестного типа и коллекции параметров
        /// </summary>
        /// <param name="obj">объект с неизвестным типом данных</param>
        /// <returns>Хэш-код объекта, полученный с помощью SEED и переданного параметра</returns>
        public static int Hash(object obj)
        {
            return Hash(SEED, obj);
        }

        /// <summary>
        /// Статическая функция, которая транслирует коллекцию переданных параметров в коллекцию посредством
        /// явного указания Seed-кода для вычисления хэша объекта
        /// </summary>
        /// <param name="seed">Seed-код для вычисления хэша объекта</param>
        /// <param name="args">ограниченное число параметров любого типа объектов, для которых требуется вычислить хэш</param>
        /// <returns>хеш-код для указанного seeda и коллекции объектов</returns>
        public static int GetHashForObjects(int seed, params object[] args)
        {
            // A null array returns the seed unchanged; each argument passes through the same rules
            // as Hash.
            return args == null ? seed : args.Aggregate(seed, Hash);
        }

        /// <summary>
        /// Перегрузка предыдущего метода для статического класса
        /// </summary>
        /// <param name="args">ограниченное число параметров, для которых требуется вычислить хэш</param>
        /// <returns>хеш-код для указанной коллекции объектов</returns>
        public static int GetHashForObjects(params object[] args)
        {
            return GetHashForObjects(SEED, args);
        }
    }
}
