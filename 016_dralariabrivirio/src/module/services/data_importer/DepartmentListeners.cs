/*
 * Pairs a name with the listeners for imported department data.
 */
using dralaria.boilerplate.data.model;
using dralaria.boilerplate.data.service;

namespace dralaria.brivirio.module.services.data_importer;
internal record struct DepartmentListeners(string AsmName, IEnumerable<IImportedDataListener<Department>> Listeners);
