/*
 * Turns game events into emotion sprites. EventHit pairs an ActionType with a short target code.
 * Emotion maps each type and target to a list of candidate keys and picks one key at random. It
 * then looks up that key's Resources path in a static table, loads every sprite at that path and
 * returns one of them at random. The path table is shared by all Emotion instances and is filled
 * by the first constructor call, so GetSprite needs at least one Emotion to have been constructed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CaldeLix
{
    public class EventHit
    {
        /// <summary>
        /// Selects the candidate set within an action type; only the values 1, 2 and 3 are tested,
        /// and any other value leaves the set empty.
        /// </summary>
        public short target;
        public ActionType type;
            
        public EventHit(ActionType typ, short t)
        {
            target = t;
            type = typ;
        }
    }
    public class Emotion
    {
        GenderAI gender;
        /// <summary>
        /// Maps each candidate key to a Resources folder path; it is static, so all instances read
        /// the same table.
        /// </summary>
        static Dictionary<string, string> listUrlSprite = new Dictionary<string, string>();

        public Emotion()
        {
            // Dictionary.Add throws on a duplicate key, so the table is filled only by the first
            // construction and later constructors return here.
            if (listUrlSprite.Count > 0)
            {
                return;
            }

            listUrlSprite.Add("cuoi_mim", "Emotion/Vui/cuoi_mim");
            listUrlSprite.Add("girl_smile", "Emotion/Vui/girl_smile");
            listUrlSprite.Add("nham_hiem", "Emotion/Vui/nham_hiem");
            listUrlSprite.Add("nhe_rang", "Emotion/Vui/nhe_rang");
            listUrlSprite.Add("troll", "Emotion/Vui/troll");
            listUrlSprite.Add("ye", "Emotion/Vui/ye");
            listUrlSprite.Add("clgv", "Emotion/Tuc/clgv");
            listUrlSprite.Add("dkm", "Emotion/Tuc/dkm");
            listUrlSprite.Add("fuck", "Emotion/Tuc/fuck");
            listUrlSprite.Add("hay_doi_day", "Emotion/Tuc/hay_doi_day");
            listUrlSprite.Add("o_o", "Emotion/NgacNhien/o_o");
            listUrlSprite.Add("what_the_fuck", "Emotion/NgacNhien/what_the_fuck");
            listUrlSprite.Add("ngu", "Emotion/CamLang/ngu");
            listUrlSprite.Add("nhin", "Emotion/CamLang/nhin");
            listUrlSprite.Add("meu", "Emotion/Buon/meu");
            listUrlSprite.Add("nan", "Emotion/Buon/nan");
        }

        /// <summary>
        /// Returns null for a null event, and for any type and target pair that adds no keys, so
        /// callers must check the result before showing it.
        /// </summary>
        public Sprite GetEmotionSprite(EventHit e)
        {
            if (e == null)
            {
                return null;
            }

            List<string> types = new List<string>();
            types.Clear();

            switch (e.type)
            {
                case ActionType.KinhNgac:
                    types.Add("o_o");
                    types.Add("what_the_fuck");

                    break;
                // These three types add no keys, so they always yield null through the empty-list
                // check in GetSprite.
                case ActionType.BaBichDanhTruoc:

                    break;
                case ActionType.NhatDanhTruoc:
                    break;

                case ActionType.ChoQua:

                    break;

                case ActionType.AnTrang:

                    // For example, AnTrang with target 1 gives four candidates, each picked with a
                    // chance of 1 in 4; target 3 or any other value adds nothing.
                    switch (e.target)
                    {
                        case 1:
                            types.Clear();
							types.Add("ye");
                            types.Add("troll");
                            types.Add("nhe_rang");
                            types.Add("nham_hiem");
                            break;
                        case 2:
                            types.Clear();
							types.Add("what_the_fuck");
							types.Add("fuck");
							types.Add("hay_doi_day");
							types.Add("clgv");
                            break;
                        case 3:

                            break;
                    }

                    break;

                case ActionType.NanQua:

                    // Only target 1 produces a sprite for NanQua.
                    switch (e.target)
                    {
                        case 1:
                            types.Clear();
                            types.Add("nan");
                            types.Add("meu");
                            types.Add("nhin");
                            break;
                        case 2:

                            break;
                        case 3:

                            break;
                    }

                    break;

                case ActionType.ChatBaiDe:

                    switch (e.target)
                    {
                        case 1:
                            types.Clear();
                            types.Add("troll");
                            types.Add("nham_hiem");
                            break;
                        case 2:
                            types.Clear();
                            types.Add("clgv");
                            types.Add("fuck");
                            types.Add("hay_doi_day");
                            types.Add("meu");
                            types.Add("nhin");
                            types.Add("what_the_fuck");
                            break;
                        case 3:

                            break;
                    }

                    break;

                case ActionType.ThoiHang:

                    switch (e.target)
                    {
                        case 1:
                            types.Clear();
                            types.Add("what_the_fuck");
                            types.Add("clgv");
                            types.Add("meu");
                            break;
                        case 2:
                            types.Clear();
                            types.Add("ye");
                            types.Add("troll");
                            types.Add("nham_hiem");
                            types.Add("nhe_rang");
                            break;
                        case 3:

                            break;
                    }

                    break;

                // These three types share one set of candidates, and they are the only types for
                // which target 3 yields a sprite.
                case ActionType.ChatHang:
                case ActionType.ChatHangDe:
                case ActionType.DotCong:

                    switch (e.target)
                    {
                        case 1:
                            types.Clear();
                            types.Add("ye");
                            types.Add("troll");
                            types.Add("nham_hiem");
                            break;
                        case 2:
                            types.Clear();
                            types.Add("what_the_fuck");
                            types.Add("clgv");
                            types.Add("meu");
                            break;
                        case 3:
                            types.Clear();
							types.Add("nhe_rang");
							types.Add("o_o");
							break;
                    }

                    break;

                // TaoCoHang and VoDoi ignore the target entirely.
                case ActionType.TaoCoHang:
                    types.Clear();
                    types.Add("nham_hiem");
                    break;

                case ActionType.VoDoi:
                    types.Clear();
                    types.Add("ye");
                    types.Add("nhe_rang");
                    break;
            }

            // The random choice of key and sprite happens in GetSprite, so repeated calls with the
            // same event can return different sprites.
            return GetSprite(types);
        }

        /// <summary>
        /// Also usable directly with any list of keys, but each key must exist in listUrlSprite or
        /// the lookup below throws.
        /// </summary>
        public Sprite GetSprite(List<string> types)
        {
            var count = types.Count;
            if (count == 0)
            {
                return null;
            }

            // The integer overload of Random.Range excludes its upper bound, so the index runs
            // from 0 to count - 1.
            string type = types[UnityEngine.Random.Range(0, count)];

            // LoadAll returns every sprite under the folder, so one key can stand for several
            // variants of an emotion.
            Sprite[] sprites = Resources.LoadAll<Sprite>(listUrlSprite[type]);
            int length = sprites.Length;
            int index = UnityEngine.Random.Range(0, length);

            return sprites[index];
        }
    }
}
