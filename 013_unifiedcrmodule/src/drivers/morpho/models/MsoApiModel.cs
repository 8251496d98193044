/*
 * Value records passed between the Morpho API layer and the reader: a device entry with its
 * properties, and success-or-error results.
 */
using dralaria.primitives.dto.meta;

namespace unifiedcr.module.drivers.morpho.models;

public record struct ReaderItem(string Value, Param[] Properties);

public record struct ApiResult(bool Success = true, string Message = "");

public record struct ApiResult<T>(T? Data, bool Success = true, string ErrorMessage = "");
