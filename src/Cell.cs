using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cell : MonoBehaviour
{		
	List <Transform> nearByCells = new List<Transform>();
	Rigidbody2D rb;
	Renderer rend;

	float v, angle, beta, delta;
	int leftNum;
	int rightNum;

	CellController cellParameters;

	void Start() {
		//links to cell controller script
		GameObject controller = GameObject.Find("CellController");
		cellParameters = controller.GetComponent<CellController>();
		rend = GetComponent<Renderer>();

		//intializes variables
		v = cellParameters.velocity;
		angle = cellParameters.maxRotation;
		beta = cellParameters.beta;

		//starts coroutine which checks surrounding paramters every 0.3 seconds
		StartCoroutine(UpdateCells(1));
	}

    public void FixedUpdate()
    {
		//Calculates angle of rotation and calculates movement and rotation of cells
		delta = angle + (beta * nearByCells.Count * Mathf.Sign(rightNum - leftNum));
		// Cells move along their local up axis, so the rotation applied afterwards sets the
		// heading for the next step.
		transform.Translate(Vector2.up * v * Time.fixedDeltaTime);
		transform.Rotate(0f, 0f, delta);

		TeleportCheck();
    }
		
	//teleports the cells to the other side of the screen when crossing the border
	void TeleportCheck() {
		var topRightCornerOfScreen = (Vector2)Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
		var bottomLeftCornerOfScreen = (Vector2)Camera.main.ScreenToWorldPoint(Vector2.zero);
		Vector2 temp = transform.position;

		// The wrap mirrors the top-right coordinate, so it assumes the camera is centred on the
		// origin.
		if(transform.position.x > topRightCornerOfScreen.x) {
			temp.x = -topRightCornerOfScreen.x;
		}
		else if (transform.position.x < bottomLeftCornerOfScreen.x) {
			temp.x = topRightCornerOfScreen.x;
		}

		if(transform.position.y > topRightCornerOfScreen.y) {
			temp.y = -topRightCornerOfScreen.y;
		}
		else if (transform.position.y < bottomLeftCornerOfScreen.y) {
			temp.y = topRightCornerOfScreen.y;
		}
		transform.position = temp;
	}

	//detects nearby cells
    public void OnTriggerEnter2D(Collider2D collision)
    {
		nearByCells.Add(collision.transform);
		// Every trigger enter or exit flips the turning direction, until the coroutine resets
		// angle from the slider.
		angle *= -1;
    }

	public void OnTriggerExit2D(Collider2D collision)
	{
		nearByCells.Remove(collision.transform);
		angle *= -1;
	}

	//updates values every 0.3 seconds
	IEnumerator UpdateCells(float delay) {
		v = cellParameters.velocity;
		angle = cellParameters.maxRotation;
		beta = cellParameters.beta;
		leftNum = 0;
		rightNum = 0;
		SortCollisions();
		ColorCells();
		yield return new WaitForSeconds(0.3f);
		StartCoroutine(UpdateCells(0));
	}
		
	//sorts nearby cells on the left and right sides aswell as a color control for cells nearby
	public void SortCollisions() {
		foreach(Transform cell in nearByCells) {
			if(cell.position.x < transform.position.x) {
				leftNum++;
			}
			else if (cell.position.x > transform.position.x) {
				rightNum++;
			}
		}
	}

	public void ColorCells() {
		if(nearByCells.Count <= 2) {
			rend.material.SetColor("_Color", Color.green);
		}
		else if(nearByCells.Count > 2 && nearByCells.Count <= 5) {
			rend.material.SetColor("_Color", Color.blue);
		}
		else if(nearByCells.Count >= 5 && nearByCells.Count < 11) {
			rend.material.SetColor("_Color", Color.red);
		}
		else if(nearByCells.Count >= 11) {
			rend.material.SetColor("_Color", Color.yellow);
		}
	}
}
