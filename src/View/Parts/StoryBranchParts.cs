/*
 * Shows a story branch choice from a StoryBranchCommand. CreateNextCommand binds one reused button
 * per branch and returns a short tween whose start makes the panel visible. A click passes the
 * chosen StoryBranchInfo to the action from SetSelectBranchAction, hides the panel and then runs
 * the command's end callback.
 */
using System;
using UnityEngine;
using Product.View.Model;

namespace Product.View.Parts
{
	public class StoryBranchParts : MonoBehaviour, IStoryCommandParts, IStoryAppearanceParts
	{
		[SerializeField]
		private UI.Component.BasicButton[] branchs;
		[SerializeField]
		private UI.Component.BasicText[] branchTexts;

		private StoryBranchInfo[] info;
		private Action<StoryBranchInfo> selectBranchAction;
		private Action endCallback;

		/// <summary>
		/// Visibility saved by Disappear for Appear; it stays false until Disappear first runs.
		/// </summary>
		private bool preActive;

		public void SetSelectBranchAction(Action<StoryBranchInfo> selectBranchAction)
		{
			this.selectBranchAction = selectBranchAction;
		}

		public void Clear()
		{
			info = null;
			this.gameObject.SetActive(false);
		}

		public AbstractGoTween CreateNextCommand(IStoryCommand command, bool isInSkip, Action callback)
		{
			// これから表示するものから読み出し用のデータを取り出す
			info = (command as StoryBranchCommand).Branchs;
			endCallback = callback;
			for (int i = 0; i < branchs.Length; i++)
			{
				if (i < info.Length)
				{
					// バリューのリセット用
					var refi = i;
					branchs[i].gameObject.SetActive(true);
					// Buttons are reused across commands, so handlers from the previous choice are
					// removed first.
					branchs[i].ClickHandler.RemoveAllListeners();
					branchs[i].ClickHandler.AddListener(() =>
					{
						SelectBranch(refi);
					});
					branchTexts[i].text = info[i].Text;
				}
				else
				{
					// Extra slots are emptied and hidden: with 4 buttons and 2 branches, slots 2
					// and 3 are hidden.
					branchTexts[i].ClearText();
					branchs[i].gameObject.SetActive(false);
				}
			}
			// The tween lasts 0.1 seconds and only turns the panel on when it begins.
			var goConfig = new GoTweenConfig().setId(1).onBegin((AbstractGoTween tw) =>
			{
				this.gameObject.SetActive(true);
			});
			var tween = new GoTween(this, 0.1f, goConfig, null);
			return tween;
		}

		public void Appear()
		{
			this.gameObject.SetActive(preActive);
		}

		public void Disappear()
		{
			preActive = this.gameObject.activeSelf;
			this.gameObject.SetActive(false);
		}

		private void SelectBranch(int index)
		{
			// Rejects any index outside the current branch array.
			if (index < 0 || info.Length <= index)
			{
				throw new Exception(string.Format("select branch index is not exist {0}", index));
			}
			selectBranchAction(info[index]);
			this.gameObject.SetActive(false);
			endCallback.SafeInvoke();
		}
	}
}
