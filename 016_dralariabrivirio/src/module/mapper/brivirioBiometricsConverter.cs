/*
 * Combines two converters for a sequence of identifiers. Conversion is possible when either the
 * finger or the face converter accepts the source, and Convert runs both on the same destination
 * message, fingers first and then faces, before returning it.
 */
using dralaria.boilerplate.data.model;
using dralaria.brivirio.module.interfaces;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web;
using AutoMapper;
using dralaria.boilerplate.data.model.records;
using AutoMapper.Configuration.Annotations;

namespace dralaria.brivirio.module.mapper
{
    internal sealed class BrivirioBiometricsConverter : IBrivirioMsgConverter<IEnumerable<IIdentifier>>
    {
        private BrivirioFingersConverter _fingersConverter = new BrivirioFingersConverter();
        private BrivirioFacesConverter _facesConverter = new BrivirioFacesConverter();

        public bool CanBeConverted(IEnumerable<IIdentifier> source) =>
            _fingersConverter.CanBeConverted(source) || _facesConverter.CanBeConverted(source);

        public ITV.Misc.Msg Convert(IEnumerable<IIdentifier> source, ITV.Misc.Msg destination, ResolutionContext context)
        {
            // Both converters run unconditionally, whatever CanBeConverted reported for each.
            _fingersConverter.Convert(source, destination, context);
            _facesConverter.Convert(source, destination, context);

            return destination;
        }
    }
}
