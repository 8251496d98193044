/*
 * Looks up localized strings and objects by resource key, where the key is the name of the member
 * in a lambda such as () => Properties.Resources.UnknownError. Init must run first; until then
 * lookups return an empty string or null.
 */
using ITV.LocalizationForm;
using System;
using System.Resources;
using System.Linq.Expressions;
using System.Text;

namespace CSharpRunUtils
{
    class LocalResources
    {
        private static ResourceManager _localResources;

        static LocalResources()
        {
            _localResources = null;
        }

        public static void Init(System.Type type)
        {
            _localResources = UILocalizer.Get().GetResourceManager(type);
        }

        /// <summary>
        /// The lambda body must be a plain member access. Any other body makes the as-cast yield
        /// null, and reading Member then throws. Only the member's name is used, never its value.
        /// </summary>
        public static String GetString<T>(Expression<Func<T>> propertyExpression)
        {
            if (_localResources == null)
            {
                return string.Empty;
            }
            MemberExpression memberExpression = propertyExpression.Body as MemberExpression;
            return _localResources.GetString(memberExpression.Member.Name);
        }

        public static object GetObject<T>(Expression<Func<T>> propertyExpression)
        {
            if (_localResources == null)
            {
                return null;
            }
            MemberExpression memberExpression = propertyExpression.Body as MemberExpression;
            return _localResources.GetObject(memberExpression.Member.Name);
        }
    }
}
