<?xml version="1.0" encoding="UTF-8"?>
<!-- Common part of the report stylesheets (stand-in of the Viewgen framework): messages, header, the persons,
     salaries and totals of one institution domain. Output is plain text: "# " heads a line, TAB separates
     columns, a line "@page" starts a page, a line "@image path" shows that image. Elements are matched by local name, so every version's namespace fits. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:param name="language" select="'de'"/>
  <xsl:param name="messagesFile" select="''"/>
  <xsl:param name="specimen" select="'false'"/>
  <xsl:variable name="messages" select="document($messagesFile)/messages"/>
  <xsl:variable name="nl" select="'&#10;'"/>
  <xsl:variable name="tab" select="'&#9;'"/>
  <xsl:key name="leaf" match="*[not(*)]" use="local-name()"/>
  <!--[include additional common]-->

  <!-- The message of a key in the report language, else German, else the key. -->
  <xsl:template name="msg">
    <xsl:param name="key"/>
    <xsl:variable name="m" select="$messages/msg[@key = $key]"/>
    <xsl:choose>
      <xsl:when test="$m/*[local-name() = $language]"><xsl:value-of select="$m/*[local-name() = $language]"/></xsl:when>
      <xsl:when test="$m/de"><xsl:value-of select="$m/de"/></xsl:when>
      <xsl:otherwise><xsl:value-of select="$key"/></xsl:otherwise>
    </xsl:choose>
  </xsl:template>

  <!-- Title, specimen mark and the company. -->
  <xsl:template name="header">
    <xsl:param name="title"/>
    <xsl:variable name="company" select="//*[local-name() = 'Company'][1]/*[local-name() = 'CompanyDescription']"/>
    <xsl:value-of select="concat('# ', $title, $nl)"/>
    <xsl:if test="$specimen = 'true'"><xsl:value-of select="concat('SPECIMEN', $nl)"/></xsl:if>
    <xsl:value-of select="concat($company/*[local-name() = 'Name']/*[local-name() = 'HR-RC-Name'], $nl)"/>
    <xsl:for-each select="$company/*[local-name() = 'Address']">
      <xsl:value-of select="concat(*[local-name() = 'Street'], ', ', *[local-name() = 'ZIP-Code'], ' ', *[local-name() = 'City'], $nl)"/>
    </xsl:for-each>
    <xsl:value-of select="$nl"/>
  </xsl:template>

  <!-- One line for the person in context. -->
  <xsl:template name="person">
    <xsl:variable name="p" select="*[local-name() = 'Particulars']"/>
    <xsl:value-of select="concat($p/*[local-name() = 'Lastname'], ' ', $p/*[local-name() = 'Firstname'], $tab,
      $p//*[local-name() = 'SV-AS-Number'], $tab, $p/*[local-name() = 'EmployeeNumber'], $tab, $p/*[local-name() = 'DateOfBirth'], $nl)"/>
  </xsl:template>

  <!-- Every value (element without child elements) below the nodes: name and value. -->
  <xsl:template name="values">
    <xsl:param name="nodes"/>
    <xsl:for-each select="$nodes//*[not(*)][normalize-space(.) != '']">
      <xsl:value-of select="concat($tab, local-name(), $tab, normalize-space(.), $nl)"/>
    </xsl:for-each>
  </xsl:template>

  <!-- Per value name, the sum of the numeric values below the nodes. -->
  <xsl:template name="totals">
    <xsl:param name="nodes"/>
    <xsl:variable name="leaves" select="$nodes//*[not(*)]"/>
    <xsl:for-each select="$leaves[generate-id() = generate-id(key('leaf', local-name())[count(. | $leaves) = count($leaves)][1])]">
      <xsl:variable name="sum" select="sum(key('leaf', local-name())[count(. | $leaves) = count($leaves)])"/>
      <xsl:if test="$sum = $sum">
        <xsl:value-of select="concat($tab, local-name(), $tab, format-number($sum, '0.00'), $nl)"/>
      </xsl:if>
    </xsl:for-each>
  </xsl:template>

  <!-- Persons (with their salaries when details is true) and totals of a group of salary elements. -->
  <xsl:template name="group">
    <xsl:param name="salaries"/>
    <xsl:param name="details" select="true()"/>
    <xsl:for-each select="//*[local-name() = 'Person'][.//* [count(. | $salaries) = count($salaries)]]">
      <xsl:call-template name="person"/>
      <xsl:if test="$details">
        <xsl:call-template name="values">
          <xsl:with-param name="nodes" select=".//*[count(. | $salaries) = count($salaries)]"/>
        </xsl:call-template>
      </xsl:if>
    </xsl:for-each>
    <xsl:call-template name="msg"><xsl:with-param name="key" select="'totals'"/></xsl:call-template>
    <xsl:value-of select="$nl"/>
    <xsl:call-template name="totals"><xsl:with-param name="nodes" select="$salaries"/></xsl:call-template>
    <xsl:value-of select="$nl"/>
  </xsl:template>

  <!-- A whole report of one domain: nothing when the declaration has no such salary; else the header and one
       group per institution (salaries referring to it by institutionIDRef, with or without a leading #), or one group without institutions. -->
  <xsl:template name="report">
    <xsl:param name="institution"/>
    <xsl:param name="salary"/>
    <xsl:param name="details" select="true()"/>
    <xsl:variable name="all" select="//*[local-name() = 'Person']//*[local-name() = $salary]"/>
    <xsl:variable name="institutions" select="//*[local-name() = 'Institutions']/*[local-name() = $institution]"/>
    <xsl:if test="$all">
      <xsl:call-template name="header">
        <xsl:with-param name="title"><xsl:call-template name="msg"><xsl:with-param name="key" select="'title'"/></xsl:call-template></xsl:with-param>
      </xsl:call-template>
      <xsl:for-each select="$institutions">
        <xsl:value-of select="concat('# ', $institution, ' ', @institutionID, $nl)"/>
        <xsl:call-template name="values"><xsl:with-param name="nodes" select="."/></xsl:call-template>
        <xsl:value-of select="$nl"/>
        <xsl:call-template name="group">
          <xsl:with-param name="salaries" select="$all[not(@institutionIDRef) or @institutionIDRef = current()/@institutionID or @institutionIDRef = concat('#', current()/@institutionID)]"/>
          <xsl:with-param name="details" select="$details"/>
        </xsl:call-template>
      </xsl:for-each>
      <xsl:if test="not($institutions)">
        <xsl:call-template name="group">
          <xsl:with-param name="salaries" select="$all"/>
          <xsl:with-param name="details" select="$details"/>
        </xsl:call-template>
      </xsl:if>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
