using SharpUtils;

namespace lorvevia.run.Utility
{
    /// <summary>
    /// Расширение класса user
    /// </summary>
    internal static class UserExtension
    {
        /// <summary>
        /// Получение расширенных замкнутых параметров пользователя,  но с опциональным значением, в случае отрицательного результата
        /// Замыкание вызова одноименного метода
        /// </summary>
        /// <param name="user">Проверяемый на корректность объект</param>
        /// <param name="name">Параметр, к которому требуется обратиться и получить соответсвующее значение</param>
        /// <param name="defaultValue">Значение, которое устанавливается по умолчанию</param>
        /// <returns>Значение параметра</returns>
        internal static string GetUserParam(this User user, string name, string defaultValue)
        {
            // Whitespace-only values count as missing, the same as an absent parameter.
            var result = GetUserParam(user, name);

            return string.IsNullOrWhiteSpace(result) ? defaultValue : result;
        }

        /// <summary>
        /// Опциональный способ написания функции, которая возвращает параметр, который может быть использован напрямую
        /// </summary>
        /// <param name="user">Проверяемый на корректность объект</param>
        /// <param name="name">Параметр, к которому требуется обратиться и получить соответсвующее значение</param>
        /// <returns>Значение параметра</returns>
        internal static string GetUserParam(this User user, string name)
        {
            // A null user, missing parameters, or an absent name all give an empty string, never
            // null from this branch.
            return !(user != null && user.ExtendedParams != null) || !user.ExtendedParams.ContainsKey(name)
                ? string.Empty
                : user.ExtendedParams[name];
        }

        /// <summary>
        /// Опциональный способ написания функции, который возвращает значение интового типа 
        /// передаваемый из внешнего источника. Позволяет обойти дефект в вызове TryParse
        /// </summary>
        /// <param name="user">Проверяемый на корректность объект</param>
        /// <param name="name">Параметр, к которому требуется обратиться и получить соответсвующее значение</param>
        /// <returns>Значение параметра</returns>
        internal static int GetUserParamAsInt(this User user, string name)
        {
            // A missing or non-numeric value leaves result at 0, so 0 cannot be told apart from
            // "not set".
            int result;
            // The TryParse result is ignored on purpose; a failed parse sets the out value to 0.
            int.TryParse(GetUserParam(user, name), out result);

            return result;
        }
    }
}
