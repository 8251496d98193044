using dralaria.boilerplate.data.enumeration;
using dralaria.boilerplate.data.model;
using dralaria.lib.driver.extension;

namespace dralaria.brivirio.module.interfaces;

/// <summary>
/// Форматирователь идентификаторов для соответствия формату BRIVIRIO
/// </summary>
internal interface IIdentifierFormatter
{
    /// <summary>
    /// Конвертировать NCIP UID в BRIVIRIO UID
    /// </summary>
    /// <param name="identifier">UID</param>
    /// <param name="format"><see cref="CardFormat"/></param>
    /// <returns>Отформатированный UID</returns>
    public FormattedIdentifier ToFormattedIdentifier(IIdentifier identifier, CardFormat format);
}

/// <summary>
/// Форматирователь идентификаторов для соответствия формату BRIVIRIO
/// </summary>
internal interface IIdentifierFormatter<T>
{
    /// <summary>
    /// Конвертировать NCIP UID в BRIVIRIO UID
    /// </summary>
    /// <param name="identifier">UID</param>
    /// <param name="format"><see cref="CardFormat"/></param>
    /// <returns>Отформатированный UID</returns>
    public FormattedIdentifier ToFormattedIdentifier(Identifier<T> identifier, CardFormat format);
}
