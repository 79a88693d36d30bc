using System;
using System.IO;
using TALDANEX.Entities.BaseEntityClass;

namespace TALDANEX.Entities.Geometries
{
	/// <summary>
	/// A geometry.
	/// </summary>
	[Serializable()]
	public class Geometry
	{
	}

	/// <summary>
	/// Saves a geometry as its version number, and loads it back.
	/// </summary>
	public class GeometryFactory
	{
		const uint VerGeometryObj = 0x8A9B0702;

		public Geometry LoadGeometry(Stream AStream)
		{
			new AnsiEncodingReader(AStream).ReadVersion(VerGeometryObj);
			return new Geometry();
		}

		public void SaveGeometry(Stream AStream, Geometry AGeometry)
		{
			new AnsiEncodingWriter(AStream).Write(VerGeometryObj);
		}
	}
}
