/*
 * Lays out a string as one row of letter sprites and hands them to a TextModel for rendering.
 * Awake attaches or reuses a TextModel and gives it the resource name, and init sets that model up
 * once with the material. DrawText builds the sprites, aligns them and rebuilds the mesh.
 */
using UnityEngine;
using System;
	

[Serializable]
public class TextDisplay : MonoBehaviour
{
	//properties
	public TextChunkAlign align = TextChunkAlign.LEFT;
	public Material material ;
	TextModel textModel;
	
	public string displayText= "text";
	public Vector3 xVect= new Vector3(1,0,0);
	public Vector3 yVect= new Vector3(0,1,0);
	public Vector3 zVect= new Vector3(0,0,1);
	public float drawScale=1;
	public float kerning=0;
	
	public Vector3 relativeLoc = new Vector3(0,0,0);
	
	public bool drawOnAwake = false;
	
	public string resourceDefinition = "_textDisplay";
	
	bool isStarted=false;
	virtual public void Awake ()
	{
		if ((TextModel)gameObject.GetComponent(typeof(TextModel))==null)
			textModel= gameObject.AddComponent(typeof(TextModel)) as TextModel;
		else
			textModel =(TextModel)gameObject.GetComponent(typeof(TextModel));
		
		textModel.resource = resourceDefinition;
	}
	virtual public void  Start ()
	{
		init();
		if (drawOnAwake)
			DrawText(displayText);
	
	}
	
	public virtual void init(){
		if (!isStarted && textModel!=null ){
			textModel.init();
			textModel.setMaterial(material);
			isStarted=true;
		}
	}
	public virtual void DrawText( string text){
		// Cleared so that Start will not redraw the default text over text drawn before Start ran.
		drawOnAwake = false;
		init();
		displayText = text;
		
		int l = displayText.Length;
		
		int nSpr = 0;
		
		// Only the space character is skipped; every other character gets a sprite.
		for (int i =0; i<l; i++){
			if (""+displayText[i] != " ")
				nSpr++;
		}
		
		// lt is the first character, or "n" for a leading space, and every alignment applies an
		// offset of half its width.
		string lt="i";
		
		float wid =0;
		
		textModel.letters = new SpriteDefinition[nSpr];
		
		Vector3 currentLoc = relativeLoc;
		
		int q =0;
		for (int i =0; i<l; i++){
			
			
			String letter =""+displayText[i];
			if (i==0){
				lt = letter;
				if (letter==" ")
					lt="n";
			}
			
			// Letters advance along -xVect by their scaled width plus kerning, and wid sums the
			// same amounts as a negative total.
			if (letter==" ")
			{
				
				currentLoc -= xVect*drawScale*textModel.getSpaceWidth() +xVect*kerning;
				wid-=drawScale*textModel.getSpaceWidth() +kerning;
				
			}
			else{
				float shift = textModel.getLetterShift(letter)*drawScale;
				textModel.letters[q]=textModel.createLetterSprite(letter,currentLoc,drawScale);
				
				currentLoc -= xVect*drawScale*textModel.getWidth(letter) +xVect*kerning;
				wid-=drawScale*textModel.getWidth(letter) +kerning;
				
				
				q++;
				
				
			}
		}
		
		// For "ab" with widths of 40, scale 1 and no kerning, wid is -80: LEFT moves the sprites
		// 20 along -xVect, RIGHT moves them 60 along +xVect and CENTER moves them 20 along +xVect.
		switch(align){
			
		case (TextChunkAlign.LEFT):
			q =0;
			for (;q< textModel.letters.Length;q++){
				textModel.letters[q].position -= xVect*drawScale*textModel.getWidth(lt)*.5f;
			}
			
			
			break;
		case  TextChunkAlign.RIGHT :
			q =0;
			for (;q< textModel.letters.Length;q++){
				textModel.letters[q].position -= wid*xVect +xVect*drawScale*textModel.getWidth(lt)*.5f;
			}
			
			
			break;
		case TextChunkAlign.CENTER :
			q =0;
			for (;q< textModel.letters.Length;q++){
				textModel.letters[q].position -= wid*xVect/2 +xVect*drawScale*textModel.getWidth(lt)*.5f;
			}
			
			break;
			
			
		}
		
		textModel.populateMesh();
		
	}
	public virtual void reDrawText(string text, float remaining){}
	public virtual float remainingTime(){ return 0; }
	public virtual void clearMe(){}
}
