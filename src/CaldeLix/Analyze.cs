using System;
using UnityEngine;

namespace CaldeLix
{
	public class Analyze
	{
		private HitCard[] listHitCard;

		private int numHit;
		private int index;
		private Emotion myEmotion;
		bool[] hadWin = new bool[4];
		private Voice myVoice;
		private RealPlay context;
		private GenderAI gender;



		/// <summary>
		/// id is the seat passed to RealPlay; idAvt selects the character in _genders and must be
		/// 0 to 80.
		/// </summary>
		public Analyze(RealPlay real, int id, int idAvt)
		{
			index = id;
			myEmotion = new Emotion();
			// Any value other than "Nam" is treated as Nu.
			if (_genders[idAvt] == "Nam")
			{
				gender = GenderAI.Nam;
			}
			else
			{
				gender = GenderAI.Nu;
			}
			myVoice = new Voice(gender);
			context = real;
		}

		/// <summary>
		/// Phản ứng lại một hành động
		/// </summary>
		/// <param name="action"></param>
		public void Action(EventHit action, float time = 0)
		{
			// Both lookups use the same event; either may come back null and is then simply not
			// shown.
			Sprite sprite = myEmotion.GetEmotionSprite(action);
			AudioClip[] audio = myVoice.GetVoiceAudio(action);
			if (sprite != null)
			{
				context.ShowEmotion(index, sprite, time);
			}

			if (audio != null)
			{
				context.PlayVoice(index, audio, time);
			}
		}

		/// <summary>
		/// Set phản ứng: voice, sprite
		/// Nếu event Voice=null thì ko chơi file voice
		/// Nếu event Sprite=null thì ko hiển thị sprite
		/// </summary>
		/// <param name="VoiceAction"></param>
		/// <param name="SpriteAction"></param>
		public void Action(EventHit VoiceAction, EventHit SpriteAction, float time = 0)
		{
			if (VoiceAction != null)
			{
				AudioClip[] audio = myVoice.GetVoiceAudio(VoiceAction);
				if (audio != null)
				{
					context.PlayVoice(index, audio, time);
				}
			}

			if (SpriteAction != null)
			{
				Sprite sprite = myEmotion.GetEmotionSprite(SpriteAction);
				if (sprite != null)
				{
					context.ShowEmotion(index, sprite, time);
				}
			}
		}

		public void PlayVoice(HitCard h, float time =0)
		{
			AudioClip[] audio = myVoice.GetVoiceAudio(h);
			if (audio != null)
			{
				context.PlayVoice(index, audio, time);
			}
		}

		#region **************************** Base lib *************************************
		/// <summary>
		/// One entry per character, 81 in all, indexed by idAvt.
		/// </summary>
		static string[] _genders =
			{ "Nam", "Nam", "Nu", "Nu", "Nu", "Nam", "Nam", "Nam", "Nu", "Nam",
			"Nu", "Nam", "Nam", "Nu", "Nu", "Nam", "Nu", "Nam", "Nu", "Nu",
			"Nu", "Nu", "Nu", "Nam", "Nam", "Nu", "Nam", "Nam", "Nu", "Nu",
			"Nu", "Nam", "Nam", "Nam", "Nu", "Nu", "Nam", "Nu", "Nam", "Nam",
			"Nu", "Nam", "Nam", "Nam", "Nu", "Nam", "Nu", "Nu", "Nu", "Nu",
			"Nam", "Nam", "Nu", "Nam", "Nam", "Nam", "Nu", "Nam", "Nam", "Nam",
			"Nam", "Nam", "Nam", "Nu", "Nam", "Nam", "Nam", "Nam", "Nam", "Nu",
			"Nam", "Nam", "Nam", "Nam", "Nam", "Nam", "Nam", "Nu", "Nam", "Nam", "Nam" }; // 81 ng
		#endregion
	}
}
