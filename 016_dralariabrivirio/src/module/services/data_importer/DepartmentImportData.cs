/*
 * Pairs a parent department with its child department.
 */
using dralaria.boilerplate.data.model;

namespace dralaria.brivirio.module.services.data_importer;
internal record struct DepartmentImportData(Department Parent, Department Child);
