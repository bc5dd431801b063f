/*
 * Adds nothing to the generated product resource data access base.
 */
using Project1047.Data.DataAccess.Generated;
using System;

namespace Project1047.Data.DataAccess
{
	[ Serializable ]
	public class CDAProductResource1047 : CDAProductResource1047Base
	{
	}
}
