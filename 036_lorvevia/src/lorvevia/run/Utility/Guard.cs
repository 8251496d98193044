using System;

namespace lorvevia.run.Utility
{
    /// <summary>
    /// Статический класс защит, подставок методов
    /// </summary>
    /// <remarks>
    /// использует идеологию Design by Contract
    /// </remarks>
    public static class Guard
    {
        /// <summary>
        /// Строчная функция реагирует на попытку сообщить пустое значение 
        /// и указывает на несоответствие правильному формату
        /// </summary>
        /// <param name="obj">Ссылка на обрабатываемый объект</param>
        /// <param name="paramName">Параметр</param>
        /// <exception cref="ArgumentNullException">Возникает при неправильном формате тербуемого параметра</exception>
        public static void NotNullArgument<T>(T obj, string paramName)
        {
            // The object cast lets one check serve both reference types and nullable structs; a
            // plain value type is never null and always passes.
            if ((object)obj == null)
                throw new ArgumentNullException(paramName);
        }
    }
}
