/*
 * Serializable graph data for a shape: nodes with positions and neighbour ids, plus an edge list.
 * A node's id is its index in nodes, and edges and neighbour lists refer to nodes by those
 * indices. Adjacency is stored in both directions. RemoveNode therefore has to renumber every
 * index above the removed one and drop the edges that touched it.
 */
using System.Collections.Generic;
using UnityEngine;

// graph based!
// import from other software is hard!

[System.Serializable]
public class Edge
{
    public int node1 = -1;
    public int node2 = -1;

    public Edge(int n1, int n2)
    {
        node1 = n1;
        node2 = n2;
    }
}

[System.Serializable]
public class Node
{
    public Vector2 position;
    public int id = -1;
    public List<int> neighbors = new List<int>();
}

[System.Serializable]
public class Shape
{
    public List<Node> nodes = new List<Node>();
    public List<Edge> edges = new List<Edge>();

    public Node AddNode(Vector2 localPos)
    {
        Node n = new Node();
        n.position = localPos;

        nodes.Add(n);
        // The id equals the list index, which ShapeBehaviour.SetupPath relies on when it looks
        // edges up.
        n.id = nodes.Count - 1;

        return n;
    }

    public void AddEdge(Node node1, Node node2)
    {
        // Neighbours are stored both ways, so this also rejects the reversed pair.
        if (node1.neighbors.Contains(node2.id))
            return;

        node1.neighbors.Add(node2.id);
        node2.neighbors.Add(node1.id);
        edges.Add(new Edge(node1.id, node2.id));
    }

    public bool HasEdge(Node node1, Node node2)
    {
        return node1.neighbors.Contains(node2.id);
    }

    public bool HasNode(Vector2 localPos)
    {
        foreach (var node in nodes)
        {
            // A squared distance below float.Epsilon amounts to an exact position match.
            if ((node.position - localPos).sqrMagnitude < float.Epsilon)
                return true;
        }

        return false;
    }

    private int UpdateNodeId(int nodeId, int removedId)
    {
        // Ids after the removed one move down by one to fill the gap.
        if (nodeId > removedId)
            return --nodeId;

        return nodeId;
    }

    private void UpdateEdgeId(Edge edge, int removedId)
    {
        edge.node1 = UpdateNodeId(edge.node1, removedId);
        edge.node2 = UpdateNodeId(edge.node2, removedId);
    }

    public void RemoveNode(Node removedNode)
    {
        nodes.Remove(removedNode);

        foreach (var node in nodes)
        {
            node.id = UpdateNodeId(node.id, removedNode.id);

            // The removed id is dropped before renumbering; otherwise the id removedId + 1 would
            // become removedId and be dropped by mistake.
            node.neighbors.Remove(removedNode.id);

            for (int i = 0; i < node.neighbors.Count; i++)
                node.neighbors[i] = UpdateNodeId(node.neighbors[i], removedNode.id);
        }

        // Iterates backwards so RemoveAt does not skip entries. For example, removing node 1 from
        // nodes 0, 1 and 2 deletes edges (0,1) and (1,2) and turns (0,2) into (0,1).
        for (int i = edges.Count - 1; i >= 0; i--)
        {
            var edge = edges[i];

            if (edge.node1 == removedNode.id ||
                edge.node2 == removedNode.id)
            {
                edges.RemoveAt(i);
            }
            else
            {
                UpdateEdgeId(edge, removedNode.id);
            }
        }
    }

    public void Smooth(float amount)
    {
       
    }

    public void Serialize()
    {

    }
    
    public void CreateEdgesFromNodeData()
    {
        
    }
}
