using System;

using dralaria.primitives.dto.meta;

namespace unifiedcr.module.drivers;

/// <summary>
/// Web request object
/// </summary>
/// <param name="RequestId">   Request identification </param>
/// <param name="ModelType">   Model type <code>T</code> </param>
/// <param name="Model">       Specific request </param>
/// <typeparam name="T">       Type of request object </typeparam>
public record struct WebRequest<T>(Guid RequestId, string ModelType, T Model);
