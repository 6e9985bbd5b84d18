/*
 * Breaks the object's mesh into one physics-driven GameObject per triangle and scatters the pieces
 * with an explosion force. Start makes sure the component is present and runs SplitMesh as a
 * coroutine with destroy set. Each fragment keeps the source's position, rotation and submesh
 * material, gets a box collider and a rigidbody, and removes itself after 5 to 10 seconds. Once
 * all fragments exist, the original is hidden and then removed a second later.
 */
using UnityEngine;
using System.Collections;
  
public class ExplodeMesh : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (GetComponent<ExplodeMesh>() == null)
            this.gameObject.AddComponent<ExplodeMesh>();
        StartCoroutine(this.gameObject.GetComponent<ExplodeMesh>().SplitMesh(true));
    }

    // "destroy" destroys the original object
    public IEnumerator SplitMesh(bool destroy)
    {
        // With neither a MeshFilter nor a SkinnedMeshRenderer there is nothing to split, and the
        // coroutine ends at once.
        if (GetComponent<MeshFilter>() == null && GetComponent<SkinnedMeshRenderer>() == null)
        
            yield break; 

        if (GetComponent<Collider>())
            GetComponent<Collider>().enabled = false;

        Mesh M = new Mesh();

        if (GetComponent<MeshFilter>())
            
            M = GetComponent<MeshFilter>().mesh;
        
        else if (GetComponent<SkinnedMeshRenderer>())
            
            M = GetComponent<SkinnedMeshRenderer>().sharedMesh;
           

        Material[] materials = new Material[0];

        if (GetComponent<MeshRenderer>())
            
            materials = GetComponent<MeshRenderer>().materials;
        
        else if (GetComponent<SkinnedMeshRenderer>())
            
            materials = GetComponent<SkinnedMeshRenderer>().materials;

        Vector3[] verts = M.vertices;
        Vector3[] normals = M.normals;
        Vector2[] uvs = M.uv;
        for (int submesh = 0; submesh < M.subMeshCount; submesh++)
        {
            // Every three indices form one triangle, so a submesh with 12 indices yields four
            // fragments. Fragment names restart at Triangle 0 in each submesh.
            int[] indices = M.GetTriangles(submesh);
 
            for (int i = 0; i < indices.Length; i += 3)
            {
                Vector3[] newVerts = new Vector3[3];
                Vector3[] newNormals = new Vector3[3];
                Vector2[] newUvs = new Vector2[3];
                for (int n = 0; n < 3; n++)
                {
                    // Indexing uvs and normals by the vertex index assumes both arrays have one
                    // entry per vertex.
                    int index = indices[i + n];
                    newVerts[n] = verts[index];
                    newUvs[n] = uvs[index];
                    newNormals[n] = normals[index];
                }


                Mesh mesh = new Mesh();
                mesh.vertices = newVerts;
                mesh.normals = newNormals;
                mesh.uv = newUvs;

                // The three copied vertices stay in the source's local space, so giving the
                // fragment the source's position and rotation puts the triangle where it was
                // drawn.
                mesh.triangles = new int[] { 0, 1, 2 }; 
  
                GameObject GO = new GameObject("Triangle " + (i / 3));
                GO.layer = LayerMask.NameToLayer("Particle");
                GO.transform.position = transform.position;
                GO.transform.rotation = transform.rotation;
                GO.AddComponent<MeshRenderer>().material = materials[submesh];
                GO.AddComponent<MeshFilter>().mesh = mesh;
                GO.AddComponent<BoxCollider>();

                Vector3 explosionPos = new Vector3(transform.position.x + Random.Range(-0.5f, 0.5f), transform.position.y + Random.Range(0.0f, 0.5f), transform.position.z + Random.Range(-0.5f, 0.5f));
                // The force runs from 300 up to 499, since integer Random.Range excludes its upper
                // bound. It comes from a random point up to half a unit around the object, with
                // radius 5.
                GO.AddComponent<Rigidbody>().AddExplosionForce(Random.Range(300, 500), explosionPos, 5);
                Destroy(GO, 5 + Random.Range(0.0f, 5.0f));
            }
        }
        GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds(1);
        // The one-second wait lets the fragments start moving before the hidden original is
        // destroyed.
        if (destroy)
            Object.Destroy(gameObject);
    }
  
}
