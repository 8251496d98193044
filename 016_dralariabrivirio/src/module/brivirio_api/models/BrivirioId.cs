/*
 * Pairs an identifier string with a type string as one value.
 */
namespace dralaria.brivirio.module.brivirio_api.models;

internal record struct BrivirioId(string Id, string Type);
