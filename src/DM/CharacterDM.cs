/*
 * Loads master character rows whose character_type is 1 or 2 and wraps each one in a CharacterVO.
 */
using System.Collections.Generic;
using Product.DM.Private;

namespace Product.DM
{
	public static class CharacterDM
	{
		public static List<CharacterVO> GetCharacters()
		{
            var where = string.Format("WHERE character_type IN ({0}, {1})", 1, 2);
            return CharacterMaster.GetList(where).Select(c => new CharacterVO(c)).ToList();
		}
	}
}
