/*
 * Sends a bug report built from two input fields as a Combu issue. Submit is enabled only while
 * both fields are non-empty, rechecked from the field change handlers. The save result opens a
 * message box: id 0 reports success, and id 1 reports failure with Retry and Cancel.
 */
using Combu.Addons.IssueTracker;
using PoqXert.MessageBox;
using UnityEngine;
using UnityEngine.UI;

public class DordevexBugReport : MonoBehaviour
{
	public InputField TitleField;
	public InputField DescField;
	public Button submitButton;
	public GameObject BugReportPanel;

	public void UpdateTitle()
	{
		this.checkInteractable();
	}

	public void UpdateDesc()
	{
		this.checkInteractable();
	}

	private void checkInteractable()
	{
		if (string.IsNullOrEmpty(this.TitleField.text) || string.IsNullOrEmpty(this.DescField.text))
		{
			this.submitButton.interactable = false;
		}
		else
		{
			this.submitButton.interactable = true;
		}
	}

	public void Submitbug()
	{
		Issue issue = new Issue();
		issue.title = this.TitleField.text;
		issue.description = this.DescField.text;
		// The save completes asynchronously. The callback shows the box whose id OKPressed uses to
		// tell success from failure.
		issue.Save(delegate(bool success, string error)
		{
			if (success)
			{
				MsgBox.Show(0, "Bug submitted successfully.", "Thank you", MsgBoxButtons.OK, MsgBoxStyle.Information, new DialogResultMethod(this.OKPressed), true, "OK", string.Empty, string.Empty);
				Debug.Log("Ticket sent");
			}
			else
			{
				MsgBox.Show(1, "Bug submission failed: " + error, "Error", MsgBoxButtons.YES_NO, MsgBoxStyle.Error, new DialogResultMethod(this.OKPressed), true, "Retry", "Cancel", string.Empty);
				Debug.Log("Ticket failed: " + error);
			}
		});
	}

	public void OKPressed(int id, DialogResult btn)
	{
		// Retry resubmits with whatever the fields hold now. Cancel, or OK on the success box,
		// closes the box and hides the panel.
		if (id == 1)
		{
			if (btn == DialogResult.YES)
			{
				this.Submitbug();
			}
			else
			{
				MsgBox.Close();
				this.BugReportPanel.SetActive(false);
			}
		}
		else if (id == 0)
		{
			MsgBox.Close();
			this.BugReportPanel.SetActive(false);
		}
	}
}
